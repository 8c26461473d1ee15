/*
 * While ShowLine reports the trigger pressed, selects the first hit whose hierarchy handles
 * select. The current selection is read and written through getter and setter callbacks that the
 * owner passes to the constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


class UI_SelectDeslect : VRPointer.IWatcher
{
    private Func<GameObject> m_onGetSelectObject;
    private Action<GameObject> m_onSetSelectObject;
    public UI_SelectDeslect(Func<GameObject> onGetSelectObject, Action<GameObject> onSetSelectObject)
    {
        m_onGetSelectObject = onGetSelectObject;
        m_onSetSelectObject = onSetSelectObject;
    }

    public void Process(PointerEventData pointerData, List<RaycastResult> raycastResults)
    {
        if (ShowLine.isTriggerPressed)
        {
            GameObject hitSelect = null;
            foreach (var current in raycastResults)
            {
                hitSelect = ExecuteEvents.ExecuteHierarchy(current.gameObject, pointerData, ExecuteEvents.selectHandler);
                if (hitSelect != null) break;
            }

            // When no hit accepts selection, the previously selected object gets a deselect event.
            if (hitSelect == null)
            {
                var current_select = m_onGetSelectObject();
                if (current_select != null)
                {
                    //回调取消选中接口
                    ExecuteEvents.ExecuteHierarchy(current_select, pointerData, ExecuteEvents.deselectHandler);
                }
            }

            // The setter is called even with null, so a miss passes null as the new selection.
            m_onSetSelectObject(hitSelect);
        }
    }
}
