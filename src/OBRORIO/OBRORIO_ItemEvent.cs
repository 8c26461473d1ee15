/*
 * Turns pointer enter, exit and click on this GameObject into three inspector-assigned
 * UnityEvents. Unity's event system calls the three handler methods, and each one invokes the
 * matching event unless the component is disabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/Item/OBRORIO_ItemEvent")]
    public class OBRORIO_ItemEvent : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
    {
        [SerializeField]
        private UnityEvent onRayEnter;

        [SerializeField]
        private UnityEvent onClick;

        [SerializeField]
        private UnityEvent onRayExit;

        /// <summary>
        /// Each accessor creates an empty event on first read when the field is null, so a caller
        /// always gets an object it can add listeners to. Assigning null is undone by the next
        /// read.
        /// </summary>
        public UnityEvent OnRayEnter
        {
            get
            {
                if(onRayEnter == null)
                    onRayEnter = new UnityEvent();
                return onRayEnter;
            }
            set => onRayEnter = value;
        }

        public UnityEvent OnClick
        {
            get
            {
                if(onClick == null)
                    onClick = new UnityEvent();
                return onClick;
            }
            set => onClick = value;
        }

        public UnityEvent OnRayExit
        {
            get
            {
                if(onRayExit == null)
                    onRayExit = new UnityEvent();
                return onRayExit;
            }
            set => onRayExit = value;
        }

        private void OnEnable()
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // A disabled component stays silent even when called, so toggling enabled mutes all
            // three events without removing their listeners.
            if(!enabled) return;

            if(OnRayEnter != null)
                OnRayEnter.Invoke();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if(!enabled) return;

            if(OnRayExit != null)
                OnRayExit.Invoke();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if(!enabled) return;

            if(OnClick != null)
                OnClick.Invoke();
        }
    }
}
