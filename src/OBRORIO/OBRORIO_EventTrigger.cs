/*
 * Pointer enter, exit and click events pass through to the base EventTrigger only while this
 * component's enabled flag is set. When it is cleared, the entries configured on the trigger do
 * not run.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace OBRORIO
{
    public class OBRORIO_EventTrigger : EventTrigger
    {
        private void OnEnable()
        {

        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            if (enabled)
                base.OnPointerEnter(eventData);
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            if (enabled)
                base.OnPointerExit(eventData);
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            if (enabled)
                base.OnPointerClick(eventData);
        }
    }
}
