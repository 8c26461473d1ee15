/*
 * A button that reports clicks itself instead of through the base click handling.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OBRORIO.UI
{
	[AddComponentMenu("OBRORIO/UI/Button/OBRORIO_DButton")]
	public class OBRORIO_DButton : OBRORIO_Button
	{
		void Start()
		{
               
		}
		void Update()
		{
              
		}
		public override void OnDown(PointerEventData eventData)
		{
            base.OnDown(eventData);
           
		}
		public override void OnUp(PointerEventData eventData)
		{
            base.OnUp(eventData);
		}
		/// <summary>
		/// Skips base.OnClick: it resets the state to Normal and invokes Event_Click directly.
		/// </summary>
		public override void OnClick(PointerEventData eventData)
		{

            CurrentState = ButtonState.Normal;
            Event_Click.Invoke();
		}
	}

 
}
