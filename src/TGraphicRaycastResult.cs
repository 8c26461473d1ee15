using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One graphic hit by WorldCanvasRaycast's ray: the graphic, the distance along the ray, the hit
/// point on screen and in the world.
/// </summary>
public class TGraphicRaycastResult
{
    public Graphic graphic;
    public float distance;
    public Vector2 pointerPosition;
    public Vector3 position;
}
