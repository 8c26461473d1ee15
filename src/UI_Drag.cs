/*
 * Drives begin-drag, drag, end-drag and drop events from the held trigger or axis button and the
 * pointer's raycast hits. While there is no drag target, a held and moving pointer walks the hits
 * from front to back. Each hit gets initialize, begin and drag events until one hierarchy handles
 * drag, and that handler becomes pointerDrag. Once a target exists, the drag continues only while
 * a hit is on it or under it. Otherwise end-drag goes to the target, drop goes to every current
 * hit, and the target is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;




public class UI_Drag : VRPointer.IWatcher
{
    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        // A drag needs the button held; starting one also needs the pointer moved this frame, while
        // an ongoing drag goes on when the pointer holds still.
        pointerData.dragging = (ShowLine.isTriggerPressed || ShowLine.isAxisPressed) && (pointerData.delta != Vector2.zero || pointerData.pointerDrag != null);

        if (pointerData.pointerDrag == null)
        {
            if (pointerData.dragging)
            {
                foreach (var current in raycastResults)
                {
                    // This is set for each hit tried, so after the loop it holds the accepted hit,
                    // or the last hit when none accepted.
                    pointerData.pointerPressRaycast = current;

                    ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.initializePotentialDrag);
                    ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.beginDragHandler);
                    var dragHandler = ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.dragHandler);
                    if (dragHandler != null)
                    {
                        pointerData.pointerDrag = dragHandler;
                        break;
                    }
                }

            }
        }
        else
        {
            // When the button is released this check is skipped, so the drag ends.
            if (pointerData.dragging)
            {
                pointerData.dragging = false;

                // The drag goes on only while a raycast hit is the drag target or lies under it.
                foreach (var hovered in raycastResults)
                {
                    if (hovered.gameObject.transform.BeToHi(pointerData.pointerDrag.transform))
                    {
                        pointerData.dragging = true;
                    }
                }
            }

            if (!pointerData.dragging)
            {
                ExecuteEvents.ExecuteHierarchy(pointerData.pointerDrag, pointerData, ExecuteEvents.endDragHandler);
                foreach (var current in raycastResults)
                {
                    ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.dropHandler);
                }
                pointerData.pointerDrag = null;
            }
            else
            {
                // Each call during a drag sends one drag event to the target.
                ExecuteEvents.ExecuteHierarchy(pointerData.pointerDrag, pointerData, ExecuteEvents.dragHandler);
            }
        }
    }
}
