/*
 * Shows a pressed look between pointer down and up, restoring whatever state was showing before,
 * switches to Click on a click and back to Normal on reset.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Profiling;



namespace OBRORIO.UI
{
    [AddComponentMenu("OBRORIO/UI/Button/OBRORIO_Button")]
    public class OBRORIO_Button : OBRORIO_ButtonBase
    {
        ButtonState TempState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDown(PointerEventData eventData)
        {
            TempState = CurrentState;
            CurrentState = ButtonState.Down;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnUp(PointerEventData eventData)
        {
            CurrentState = TempState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnClick(PointerEventData eventData)
        {
            // Set before invoking the click event, so listeners run after this button has taken
            // the selection for its type and ID.
            CurrentState = ButtonState.Click;
            base.OnClick(eventData);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnReset()
        {
            CurrentState = ButtonState.Normal;
        }
    }
}
