// Stands in for the Unity engine: the draw order (Graphic.depth) that a canvas gives its graphics, which the VR
// pointer's world-canvas raycaster (WorldCanvasRaycast) reads to skip graphics that are not drawn and to put the
// topmost first. Nothing is drawn here; the order is the one Unity draws in: a canvas draws its graphics in
// hierarchy order, so a later one is on top.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    static class GraphicDepth
    {
        // The graphic's place among the graphics its (enabled) canvas draws, in hierarchy order; -1 when it is not
        // drawn: inactive or disabled, or under no enabled canvas.
        internal static int Of(Graphic graphic)
        {
            if (graphic == null || !graphic.isActiveAndEnabled) return -1;
            Canvas canvas = graphic.GetComponentInParent<Canvas>();
            if (canvas == null || !canvas.isActiveAndEnabled) return -1;
            IList<Graphic> drawn = GraphicRegistry.GetGraphicsForCanvas(canvas);
            return drawn.IndexOf(graphic);
        }
    }
}
