/*
 * Turns the trigger or axis button state that ShowLine reports into pointer down, click and up
 * events on the UI raycast hits, one step per Process call. While nothing is pressed, a held
 * button sends pointer-down to the first hit whose hierarchy handles it, and that handler becomes
 * pointerPress. On later calls, releasing the button sends a click to it. Moving the pointer off
 * the pressed object while the button is still held sends no click. In both cases pointer-up
 * follows and the press is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;



public class UI_DownUpClick : VRPointer.IWatcher
{

    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        pointerData.eligibleForClick = ShowLine.isTriggerPressed || ShowLine.isAxisPressed;
        if (pointerData.pointerPress == null)
        {
            if (pointerData.eligibleForClick)
            {
                //先设置为null，省的上一次存的值相同，在hierarchy中找不到，导致无法找到唯一目标
                pointerData.rawPointerPress = (raycastResults.Count == 0) ? null : raycastResults[0].gameObject;
                //遍历所有的目标，找第一个能获取到事件处理的目标
                foreach (var current in raycastResults)
                {
                    var clickHandler = ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.pointerDownHandler);
                    if (clickHandler != null)
                    {
                        // The press position is recorded only for the hit that accepted the
                        // pointer-down.
                        pointerData.pointerPressRaycast = current;
                        pointerData.pointerPress = clickHandler;
                        pointerData.pressPosition = pointerData.position;
                        break;
                    }
                }
            }
        }
        else
        {
            if (!pointerData.eligibleForClick)
            {
                ExecuteEvents.ExecuteHierarchy(pointerData.pointerPress, pointerData, ExecuteEvents.pointerClickHandler);
            }

            //光标未移除该节点时，认为目标未获取的
            else
            {
                pointerData.eligibleForClick = false;
                foreach (var hovered in raycastResults)
                {
                    // A hit counts when it is the pressed object or one of its descendants. One
                    // such hit anywhere in the list keeps the press alive.
                    if (hovered.gameObject.transform.BeToHi(pointerData.pointerPress.transform))
                    {
                        pointerData.eligibleForClick = true;
                    }
                }
            }

            // Reached after a click or after the pointer leaves the target, so pointer-up always
            // follows either case.
            if (!pointerData.eligibleForClick)
            {
                ExecuteEvents.ExecuteHierarchy(pointerData.pointerPress, pointerData, ExecuteEvents.pointerUpHandler);

                pointerData.pointerPress = null;
                pointerData.rawPointerPress = null;
                pointerData.rawPointerPress = null;
            }
        }
    }
}
