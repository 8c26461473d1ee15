/*
 * Lets the user drag a panel, which is this object's parent, across its own parent's local space
 * while keeping it inside fixed bounds. On press, offset is set to the panel position minus the
 * pointer's local point, so the panel keeps the spot where it was grabbed. OnDrag places the panel
 * at pointer plus offset and clamps it to the static min and max, which every instance shares.
 * Pressing or dragging sets Lab3D.isMouseCtrlButton, and ending a drag clears it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 面板拖动移动模块，拖动时限制面板不离开视野。
/// </summary>
internal class PanelUIMove : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    //拖动偏移位置
    public Vector2 offset;
    //拖动后的位置
    public Vector2 movePos;
    //父级父级组件的RectTransform 
    private RectTransform traPrtPrtRect;
    //父级组件的RectTransform 
    private RectTransform traPrtRect;
    //面板最小位置
    public static Vector2 min=new Vector2();
    //面板最大位置
    public static Vector2 max = new Vector2();

    /// <summary>
    /// The offset from OnPointerDown is kept unless it reaches half the panel size on either side.
    /// For example, with a panel 200 wide, offset.x must lie strictly between -100 and 100.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        //索引物体
        if (traPrtPrtRect == null)
        {
            //获取父级父级物体的RectTransform
            traPrtPrtRect = transform.parent.parent.GetComponent<RectTransform>();
        }

        // 索引物体
        if (traPrtRect == null)
        {
            //获取父级物体的RectTransform
            traPrtRect = transform.parent.GetComponent<RectTransform>();
        }

        //偏移超出面板范围时重新计算
        if (offset.x <= -traPrtRect.sizeDelta.x / 2f || offset.x >= traPrtRect.sizeDelta.x / 2f
            || offset.y <= -traPrtRect.sizeDelta.y / 2f || offset.y >= traPrtRect.sizeDelta.y / 2f)
        {
            // 计算偏移
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(traPrtPrtRect, eventData.position, eventData.pressEventCamera, out offset))
            {
                // If the pointer cannot be mapped, offset keeps its out-of-range value.
                return;
            }

            // 最新偏移量
            offset = traPrtRect.anchoredPosition - offset;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Example: with offset (-20,10) and the pointer at local (200,40), the panel moves to
        // (180,50).
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(traPrtPrtRect, eventData.position, eventData.pressEventCamera, out movePos))
        {
            //面板跟随鼠标移动
            traPrtRect.anchoredPosition = movePos + offset;
        }

        //奇奇怪怪的修饰键锁定鼠标
        Lab3D.isMouseCtrlButton = true;

        //锁定模块永不离开视野
        //限制左边
        if (traPrtRect.anchoredPosition.x <= min.x)
        {
            // min and max start at zero, so without other values every panel is pinned to the
            // origin.
            traPrtRect.anchoredPosition = new Vector2(min.x, traPrtRect.anchoredPosition.y);
        }
        //限制右边
        else if (traPrtRect.anchoredPosition.x >= max.x)
        {
            traPrtRect.anchoredPosition = new Vector2(max.x, traPrtRect.anchoredPosition.y);
        }

        //限制下面
        if (traPrtRect.anchoredPosition.y <= min.y)
        {
            traPrtRect.anchoredPosition = new Vector2(traPrtRect.anchoredPosition.x, min.y);
        }
        //限制上面
        else if (traPrtRect.anchoredPosition.y >= max.y)
        {
            traPrtRect.anchoredPosition = new Vector2(traPrtRect.anchoredPosition.x, max.y);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Lab3D.isMouseCtrlButton = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (traPrtPrtRect == null)
        {
            traPrtPrtRect = transform.parent.parent.GetComponent<RectTransform>();
        }

        if (traPrtRect == null)
        {
            traPrtRect = transform.parent.GetComponent<RectTransform>();
        }

        // Example: with the panel at (100,50) and the press at local (120,40), offset becomes
        // (-20,10).
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(traPrtPrtRect, eventData.position, eventData.pressEventCamera, out offset))
        {
            offset = traPrtRect.anchoredPosition - offset;
        }

        Lab3D.isMouseCtrlButton = true;
    }


}
