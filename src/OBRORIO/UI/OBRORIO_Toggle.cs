/*
 * Flips between open and closed on each click, showing the Click state while open and Normal while
 * closed, and raising Event_Open or Event_Close.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace OBRORIO.UI
{
    [AddComponentMenu("OBRORIO/UI/Button/OBRORIO_Toggle")]
    public class OBRORIO_Toggle : OBRORIO_ButtonBase
	{
        [HideInInspector]
		public UnityEvent Event_Open;
        [HideInInspector]
        public UnityEvent Event_Close;

        protected bool isOpen;
		public bool IsOpen {
			get { return isOpen; }
			// Every assignment raises an event, even when the value is unchanged.
			set
			{
				isOpen = value;

                if (isOpen)
                {
                    CurrentState = ButtonState.Click;
                    Event_Open.Invoke();
                }
                else
                {
                    CurrentState = ButtonState.Normal;
                    Event_Close.Invoke();
                }
            }
        }
        [HideInInspector]
		public bool StartToggle;
		void Start()
		{
			// Applies StartToggle without raising events; when it already matches, CurrentState is
			// left as it is.
			if (isOpen != StartToggle)
			{
				isOpen = StartToggle;
				if (isOpen)
				{
                    CurrentState = ButtonState.Click;
				}
				else
				{
                    CurrentState = ButtonState.Normal;
                }
			}
		}
		void Update()
		{

		}
		public override void OnDown(PointerEventData eventData)
		{
            base.OnDown(eventData);
			// The Down state is shown only if a Down object is assigned.
			if (Down)
				CurrentState = ButtonState.Down;
		}
		public override void OnClick(PointerEventData eventData)
		{
            base.OnClick(eventData);
            IsOpen = !IsOpen;
		}
	}

}
