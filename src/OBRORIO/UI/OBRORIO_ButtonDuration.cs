/*
 * Turns a press held still for DurationTime seconds of unscaled time into Event_ReachTime, passing
 * only shorter presses on as clicks. OnDown starts timing, Update checks elapsed time and pointer
 * drift each frame, and OnUp or OnClick stop it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace OBRORIO.UI
{
    [AddComponentMenu("OBRORIO/UI/Button/OBRORIO_ButtonDuration")]
    public class OBRORIO_ButtonDuration : OBRORIO_Button
    {
        [HideInInspector]
        public float DurationTime;
        float Timer;
        [HideInInspector]
        public UnityEvent Event_ReachTime;
        protected bool IsTimer;
        Vector2 Duration_DownPos;
        PointerEventData CurrentEventData;
        public override void OnDown(PointerEventData eventData)
        {
            base.OnDown(eventData);
            Duration_DownPos = eventData.position;
            IsTimer = true;
            Timer = Time.unscaledTime;
            CurrentEventData = eventData;
        }

        protected virtual void Update()
        {
            if (IsTimer)
            {
                if (DurationTime == 0)
                    IsTimer = false;
                // Moving the pointer more than 3 units from where it went down cancels the long
                // press.
                if (Vector2.Distance(Duration_DownPos, CurrentEventData.position) > 3)
                {
                    IsTimer = false;
                    Timer = Time.unscaledTime;
                }
                // With DurationTime 0.5, holding still for 0.6 seconds fires the event once and
                // stops timing.
                if (IsTimer && Time.unscaledTime - Timer > DurationTime)
                {
                    Event_ReachTime.Invoke();
                    IsTimer = false;
                }
            }
        }
        public override void OnUp(PointerEventData eventData)
        {
            IsTimer = false;
            base.OnUp(eventData);
        }
        public override void OnClick(PointerEventData eventData)
        {
            IsTimer = false;
            // A release after 0.7 seconds with DurationTime 0.5 gives no click; a DurationTime of
            // zero always passes the click.
            if (DurationTime != 0)
            {
                if (Time.unscaledTime - Timer < DurationTime)
                    base.OnClick(eventData);
            }
            else
            {
                base.OnClick(eventData);
            }
        }
    }
}
