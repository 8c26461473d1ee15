// Stands in for the Unity engine: UnityEngine.UI layout and canvas helpers (GridLayoutGroup, CanvasScaler, GraphicRaycaster) as value holders; nothing is laid out.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        // Estimated as the active children stacked vertically: a child's own LayoutGroup or Text gives its preferred height, otherwise its rect height.
        public virtual float preferredHeight
        {
            get
            {
                float h = 0f;
                foreach (Transform child in transform)
                {
                    if (!child.gameObject.activeSelf) continue;
                    var group = child.GetComponent<LayoutGroup>();
                    var text = child.GetComponent<Text>();
                    h += group != null ? group.preferredHeight : text != null ? text.preferredHeight : child is RectTransform rt ? rt.rect.height : 0f;
                }
                return h;
            }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
    }

    public class CanvasScaler : UIBehaviour { }

    // Nothing is drawn, so no graphic is hit and this raycaster adds no results.
    public class GraphicRaycaster : BaseRaycaster
    {
        public override Camera eventCamera
        {
            get
            {
                var canvas = GetComponent<Canvas>();
                if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay || (canvas.renderMode == RenderMode.ScreenSpaceCamera && canvas.worldCamera == null)) return null;
                return canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            }
        }
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
}
