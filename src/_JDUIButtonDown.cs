/*
 * Sets Lab3D.isMouseCtrlButton to true whenever a pointer presses this UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class _JDUIButtonDown : MonoBehaviour, IPointerDownHandler
{
    public void OnPointerDown(PointerEventData eventData) {
        Lab3D.isMouseCtrlButton = true;
    }
}
