/*
 * Unity component that turns EventSystem pointer callbacks on its GameObject into two kinds of
 * notification: C# events that receive the GameObject, and parameterless UnityEvents. The pointer
 * handlers return early while the component is disabled; otherwise they call a private helper that
 * raises the C# event first and then the matching UnityEvent. Enter and exit set and clear a flag
 * that Update reads to raise OnSustain on every frame while the pointer is over the object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Events;
using System.Runtime.CompilerServices;
namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/Item/OBRORIO_Item")]
    public class OBRORIO_Item : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        /// <summary>
        /// Subscribers receive the GameObject this component is attached to, not the component
        /// itself.
        /// </summary>
        public delegate void ItemAction(GameObject _obj);
        public event ItemAction OnRayEnter;
        public event ItemAction OnRayExit;
        public event ItemAction OnClick;
        public event ItemAction OnUp;
        public event ItemAction OnDown;
        /// <summary>
        /// Raised from Update rather than from a pointer callback, once per frame while IsEnterObj
        /// is true.
        /// </summary>
        public event ItemAction OnSustain;
        [HideInInspector]
        public ItemEventType itemEventType;
        [HideInInspector]
        public UnityEvent Event_OnRayEnter = new UnityEvent();
        [HideInInspector]
        public UnityEvent Event_OnRayExit = new UnityEvent();
        [HideInInspector]
        public UnityEvent Event_OnDown = new UnityEvent();
        [HideInInspector]
        public UnityEvent Event_OnStayDown = new UnityEvent();
        [HideInInspector]
        public UnityEvent Event_OnClick = new UnityEvent();
        [HideInInspector]
        public UnityEvent Event_OnUp = new UnityEvent();
        /// <summary>
        /// Set by OnPointerEnter and cleared by OnPointerExit; Update reads it to decide whether to
        /// raise OnSustain.
        /// </summary>
        private bool IsEnterObj = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEnable()
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ItemEnter()
        {
            // A C# event with no subscribers is null, so the check avoids a
            // NullReferenceException.
            if (OnRayEnter != null) OnRayEnter(this.gameObject);
            if (Event_OnRayEnter != null) Event_OnRayEnter.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ItemExit()
        {
            if (OnRayExit != null) OnRayExit(this.gameObject);
            if (Event_OnRayExit != null) Event_OnRayExit.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ItemClick()
        {
            if (OnClick != null) OnClick(this.gameObject);
            if (Event_OnClick != null) Event_OnClick.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ItemUp()
        {
            if (OnUp != null) OnUp(this.gameObject);
            if (Event_OnUp != null) Event_OnUp.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ItemDonw()
        {
            if (OnDown != null) OnDown(this.gameObject);
            if (Event_OnDown != null) Event_OnDown.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerStayDown(PointerEventData eventData)
        {
            // Only the UnityEvent is raised here; no C# event is paired with stay-down.
            if (Event_OnStayDown != null) Event_OnStayDown.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Update()
        {
            // Update only runs while the component is enabled, so OnSustain stops while it is
            // disabled even if the flag is still set.
            if (IsEnterObj)
            {
                if (OnSustain != null) OnSustain(this.gameObject);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerEnter(PointerEventData eventData)
        {
            // The flag is not set when disabled, so entering while disabled never starts
            // OnSustain.
            if (!this.enabled) return;
            IsEnterObj = true;
            ItemEnter();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerExit(PointerEventData eventData)
        {
            // The flag is cleared before the enabled check, so the pointer leaving while disabled
            // still stops OnSustain after re-enabling.
            IsEnterObj = false;
            if (!this.enabled) return;
            ItemExit();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerDown(PointerEventData eventData)
        {
            if (!this.enabled) return;
            ItemDonw();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerUp(PointerEventData eventData)
        {
            if (!this.enabled) return;
            ItemUp();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!this.enabled) return;
            ItemClick();
        }
        /// <summary>
        /// Each member is a separate bit so values combine with OR, e.g. Event_OnRayEnter |
        /// Event_OnUp gives 1 + 32 = 33.
        /// </summary>
        [Flags]
        public enum ItemEventType
        {
            Event_OnRayEnter = 1 << 0,
            Event_OnClick = 1 << 1,
            Event_OnRayExit = 1 << 2,
            Event_OnDown = 1 << 3,
            Event_OnStayDown = 1 << 4,
            Event_OnUp = 1 << 5,
        }
    }
}
