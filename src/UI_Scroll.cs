/*
 * Sends the pointer's scroll delta to UI objects under the pointer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;



public class UI_Scroll : VRPointer.IWatcher
{
    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        // A nonzero scroll goes to the frontmost hit that handles it.
        foreach (var current in raycastResults)
        {
            if (pointerData.scrollDelta != Vector2.zero)
            {
                //实现onScroll接口
                var scrollHandler = ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.scrollHandler);
                // Stopping at the first handler keeps the objects behind it from scrolling too.
                // With a zero delta, the loop sends nothing.
                if (scrollHandler != null)
                    break;
            }
        }
    }
}
