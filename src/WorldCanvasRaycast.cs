/*
 * Raycaster for world-space canvases that hits UI graphics with a 3D ray carried in the pointer
 * data instead of a screen position. Raycast builds the ray and shortens it to the first physics
 * hit on the blocking mask. It then collects the graphics the ray meets within that distance and
 * appends them to the EventSystem's list. The nearest hit becomes the pointer's current raycast,
 * together with its screen position and delta. Update gives the canvas the ShowLine head camera
 * when it has none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Raycast sorter used by generic event system.
/// </summary>
public partial class WorldCanvasRaycast : BaseRaycaster
{
    private Canvas m_canvas { get { return GetComponent<Canvas>(); } }

    private Camera _eventCamera;
    
    /// <summary>
    /// Prefers the canvas camera and falls back to the Camera on ShowLine.VR_Head.
    /// </summary>
    public override Camera eventCamera
    {
        get
        {
            return m_canvas.worldCamera?m_canvas.worldCamera: ShowLine.VR_Head.GetComponent<Camera>();
        }
    }

    /// <summary>
    /// Screen position of the previous nearest hit, used to compute delta; it keeps its value
    /// through calls that hit nothing.
    /// </summary>
    Vector2 m_lastPosition;

    private List<TGraphicRaycastResult> m_RaycastResults = new List<TGraphicRaycastResult>();

    /// <summary>
    /// Static scratch list shared by all instances; the helper clears it after copying, so it is
    /// empty between calls.
    /// </summary>
    private static List<TGraphicRaycastResult> s_SortedGraphices;

    [SerializeField]
    protected LayerMask m_BlockingMask;

    static WorldCanvasRaycast()
    {
        s_SortedGraphices = new List<TGraphicRaycastResult>();
    }

    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
        if (eventCamera == null)
            return;

        // The far clip plane caps the UI search when no blocker is hit. A physics hit within 100
        // units shortens the search, so UI behind that geometry is ignored.
        float hitDistance = eventCamera.farClipPlane;

        Ray ray = new Ray(eventData.pointerCurrentRaycast.worldPosition, eventData.pointerCurrentRaycast.worldNormal);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100, (int)m_BlockingMask))
        {
            hitDistance = hit.distance;
        }

        m_RaycastResults.Clear();
        Raycast(m_canvas, ray, hitDistance, eventCamera, m_RaycastResults);

        RaycastResult? firstResult = null;

        // hovered is rebuilt from this canvas's hits only.
        eventData.hovered.Clear();

        for (int index = 0; index < m_RaycastResults.Count; index++)
        {
            GameObject hitGameObject = m_RaycastResults[index].graphic.gameObject;

            RaycastResult rResult = new RaycastResult
            {
                gameObject = hitGameObject,
                module = this,
                distance = m_RaycastResults[index].distance,
                screenPosition = m_RaycastResults[index].pointerPosition,
                worldPosition = m_RaycastResults[index].position,
                index = resultAppendList.Count,
                depth = m_RaycastResults[index].graphic.depth,
                sortingLayer = m_canvas.sortingLayerID,
                sortingOrder = m_canvas.sortingOrder
            };
            resultAppendList.Add(rResult);

            // Results arrive in depth order, but the pointer takes the closest by distance; for
            // example, distances 2.5 and 1.2 pick 1.2.
            if (!firstResult.HasValue || rResult.distance < firstResult.Value.distance)
                firstResult = rResult;

            // Always send pointer hover information to the touches
            eventData.hovered.Add(rResult.gameObject);
        }

        // Without a hit, pointerCurrentRaycast keeps the ray values the caller stored in it.
        if (firstResult.HasValue)
        {
            eventData.pointerCurrentRaycast = firstResult.Value;
            eventData.position = firstResult.Value.screenPosition;
            eventData.delta = eventData.position - m_lastPosition;
            m_lastPosition = eventData.position;
        }

    }

    private static void Raycast(Canvas canvas, Ray ray, float hitDis, Camera eventCamera, List<TGraphicRaycastResult> results)
    {
        IList<Graphic> graphics = GraphicRegistry.GetGraphicsForCanvas(canvas);
        for (int i = 0; i < graphics.Count; i++)
        {
            Graphic graphic = graphics[i];

            if (graphic.depth == -1 || !graphic.raycastTarget)
                continue;

            Transform graphicTransform = graphic.transform;
            Vector3 forward = graphicTransform.forward;
            // Distance along the ray to the graphic's plane; for example, a plane 3 units ahead
            // with the ray pointing along forward gives 3.
            float distance = Vector3.Dot(forward, graphicTransform.position - ray.origin) / Vector3.Dot(forward, ray.direction);

            if (distance < 0 || distance >= hitDis)
                continue;

            Vector3 position = ray.GetPoint(distance);
            // The 3D hit is projected to screen space so the standard rectangle and graphic tests
            // can be reused.
            Vector2 pointerPosition = eventCamera.WorldToScreenPoint(position);

            if (!RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, pointerPosition, eventCamera))
                continue;

            if (!graphic.Raycast(pointerPosition, eventCamera))
                continue;

            s_SortedGraphices.Add(new TGraphicRaycastResult
            {
                graphic = graphic,
                distance = distance,
                pointerPosition = pointerPosition,
                position = position
            });
        }

        // Sorted by descending depth so the top-most graphic comes first.
        s_SortedGraphices.Sort((g1, g2) => g2.graphic.depth.CompareTo(g1.graphic.depth));

        for (int i = 0; i < s_SortedGraphices.Count; i++)
        {
            results.Add(s_SortedGraphices[i]);
        }

        s_SortedGraphices.Clear();
    }


    //多个UI的情况下
     void Update()
    {
        // Runs each frame until the canvas has a camera; nothing happens if the head object has no
        // Camera.
        if (ShowLine.VR_Head!=null)
        {
            if (m_canvas.worldCamera==null)
            {
                if (!ShowLine.VR_Head.GetComponent<Camera>())
                {
                    
                }
                else
                {
                    m_canvas.worldCamera = ShowLine.VR_Head.GetComponent<Camera>();
                }
            }
        }
    }

}
