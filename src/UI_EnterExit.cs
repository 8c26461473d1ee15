/*
 * Tracks the hovered UI object. It sends pointer-enter to the first hit whose hierarchy handles
 * it, and pointer-exit once the frontmost hit is no longer that object or inside it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;




class UI_EnterExit : VRPointer.IWatcher
{
    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        if (pointerData.pointerEnter == null)
        {
            foreach (var current in raycastResults)
            {
                var pointerEnterHandler = ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.pointerEnterHandler);
                if (pointerEnterHandler != null)
                {
                    pointerData.pointerCurrentRaycast = current;
                    pointerData.pointerEnter = pointerEnterHandler;
                    break;
                }
            }
        }
        else
        {
            // Only the frontmost hit is checked. Anything else in front of the entered object
            // causes an exit, even if the entered object is still hit behind it.
            if (raycastResults.Count == 0 || !raycastResults[0].gameObject.transform.BeToHi(pointerData.pointerEnter.transform))
            {
                ExecuteEvents.ExecuteHierarchy(pointerData.pointerEnter, pointerData, ExecuteEvents.pointerExitHandler);
                pointerData.pointerEnter = null;
            }
        }
    }
}
