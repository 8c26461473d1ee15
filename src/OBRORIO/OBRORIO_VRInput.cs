/*
 * Holds nineteen serialized Unity events, one for each input kind, and fires them on request. The
 * events are hidden from the Inspector, and code reaches them through properties that create an
 * empty event the first time one is read while its field is null. Derived classes raise an event
 * by calling the matching protected OnEvent_ method. That method first asks OBRORIO_Kit through
 * Check and fires nothing while Check returns true. ClearEvent and OnDestroy set fields to null,
 * and after that a raise does nothing until a property read recreates the event.
 */
using UnityEngine;
using UnityEngine.Events;
using System;


namespace OBRORIO
{
    /// <summary>
    /// VR输入
    /// </summary>
    [AddComponentMenu("OBRORIO/Input/OBRORIO_VRInput")]
    [DisallowMultipleComponent]
    public class OBRORIO_VRInput : MonoBehaviour
    {
        /// <summary>
        /// This field is public and serialized but hidden from the Inspector, and nothing in this
        /// class reads it, so its value matters only to code outside this class.
        /// </summary>
        [HideInInspector] public InputEventType        evenType;
        /// <summary>
        /// Each event field is serialized, so listeners wired in a scene or prefab are stored with
        /// it, yet HideInInspector keeps Unity's default Inspector from drawing it. At runtime a
        /// field may be null after ClearEvent, after OnDestroy or after null is assigned through
        /// its property, and every raise method checks for that.
        /// </summary>
        [HideInInspector] [SerializeField] UnityEvent onClick;
        [HideInInspector] [SerializeField] UnityEvent onDown;
        [HideInInspector] [SerializeField] UnityEvent onDownStay;
        [HideInInspector] [SerializeField] UnityEvent onUp;
        [HideInInspector] [SerializeField] UnityEvent onCancel;
        [HideInInspector] [SerializeField] UnityEvent onCancelOnce;
        [HideInInspector] [SerializeField] UnityEvent onCancelOnceUp;
        [HideInInspector] [SerializeField] UnityEvent onMoveUp;
        [HideInInspector] [SerializeField] UnityEvent onMoveDown;
        [HideInInspector] [SerializeField] UnityEvent onMoveLeft;
        [HideInInspector] [SerializeField] UnityEvent onMoveRight;
        [HideInInspector] [SerializeField] UnityEvent onMoveUpOnce;
        [HideInInspector] [SerializeField] UnityEvent onMoveDownOnce;
        [HideInInspector] [SerializeField] UnityEvent onMoveLeftOnce;
        [HideInInspector] [SerializeField] UnityEvent onMoveRightOnce;
        [HideInInspector] [SerializeField] UnityEvent onMoveUpOnceUp;
        [HideInInspector] [SerializeField] UnityEvent onMoveDownOnceUp;
        [HideInInspector] [SerializeField] UnityEvent onMoveLeftOnceUp;
        [HideInInspector] [SerializeField] UnityEvent onMoveRightOnceUp;
        
        /// <summary>
        /// The getter never returns null: if the field is null, it stores a fresh empty UnityEvent
        /// and returns that, so callers can write OnClick.AddListener(...) without a check. The
        /// setter accepts any value, null included. After OnClick = null, the next read builds a
        /// new empty event, while OnEvent_Click simply skips the call.
        /// </summary>
        public UnityEvent OnClick
        {
            get { if (onClick!=null) return onClick;
                onClick = new UnityEvent();
                return onClick;
            }
            set { onClick = value; }
        }
        public UnityEvent OnDown
        {
            get { if (onDown!=null) return onDown;
                onDown = new UnityEvent();
                return onDown;
            }
            set { onDown = value; }
        }
        public UnityEvent OnDownStay
        {
            get { if (onDownStay!=null) return onDownStay;
                onDownStay = new UnityEvent();
                return onDownStay;
            }
            set { onDownStay = value; }
        }
        public UnityEvent OnUp
        {
            get { if (onUp!=null) return onUp;
                onUp = new UnityEvent();
                return onUp;
            }
            set { onUp = value; }
        }
        public UnityEvent OnCancel
        {
            get { if (onCancel!=null) return onCancel;
                onCancel = new UnityEvent();
                return onCancel;
            }
            set { onCancel = value; }
        }
        /// <summary>
        /// ClearEvent reaches this field through InputEventType.OnCancelDown, not through a member
        /// named after it.
        /// </summary>
        public UnityEvent OnCancelOnce
        {
            get { if (onCancelOnce!=null) return onCancelOnce;
                onCancelOnce = new UnityEvent();
                return onCancelOnce;
            }
            set { onCancelOnce = value; }
        }
        /// <summary>
        /// ClearEvent reaches this field through InputEventType.OnCancelUp.
        /// </summary>
        public UnityEvent OnCancelOnceUp
        {
            get { if (onCancelOnceUp!=null) return onCancelOnceUp;
                onCancelOnceUp = new UnityEvent();
                return onCancelOnceUp;
            }
            set { onCancelOnceUp = value; }
        }
        public UnityEvent OnMoveUp
        {
            get { if (onMoveUp!=null) return onMoveUp;
                onMoveUp = new UnityEvent();
                return onMoveUp;
            }
            set { onMoveUp = value; }
        }
        public UnityEvent OnMoveDown
        {
            get { if (onMoveDown!=null) return onMoveDown;
                onMoveDown = new UnityEvent();
                return onMoveDown;
            }
            set { onMoveDown = value; }
        }
        public UnityEvent OnMoveLeft
        {
            get { if (onMoveLeft!=null) return onMoveLeft;
                onMoveLeft = new UnityEvent();
                return onMoveLeft;
            }
            set { onMoveLeft = value; }
        }
        public UnityEvent OnMoveRight
        {
            get { if (onMoveRight!=null) return onMoveRight;
                onMoveRight =new UnityEvent();
                return onMoveRight;
            }
            set { onMoveRight = value; }
        }
        public UnityEvent OnMoveUpOnce
        {
            get { if (onMoveUpOnce!=null) return onMoveUpOnce;
                onMoveUpOnce = new UnityEvent();
                return onMoveUpOnce;
            }
            set { onMoveUpOnce = value; }
        }
        public UnityEvent OnMoveDownOnce
        {
            get { if (onMoveDownOnce!=null) return onMoveDownOnce;
                onMoveDownOnce = new UnityEvent();
                return onMoveDownOnce;
            }
            set { onMoveDownOnce = value; }
        }
        public UnityEvent OnMoveLeftOnce
        {
            get { if (onMoveLeftOnce!=null) return onMoveLeftOnce;
                onMoveLeftOnce = new UnityEvent();
                return onMoveLeftOnce;
            }
            set { onMoveLeftOnce = value; }
        }
        public UnityEvent OnMoveRightOnce
        {
            get { if (onMoveRightOnce!=null) return onMoveRightOnce;
                onMoveRightOnce = new UnityEvent();
                return onMoveRightOnce;
            }
            set { onMoveRightOnce = value; }
        }
        public UnityEvent OnMoveUpOnceUp
        {
            get { if (onMoveUpOnceUp!=null) return onMoveUpOnceUp;
                onMoveUpOnceUp = new UnityEvent();
                return onMoveUpOnceUp;
            }
            set { onMoveUpOnceUp = value; }
        }
        public UnityEvent OnMoveDownOnceUp
        {
            get { if (onMoveDownOnceUp!=null) return onMoveDownOnceUp;
                onMoveDownOnceUp = new UnityEvent();
                return onMoveDownOnceUp;
            }
            set { onMoveDownOnceUp = value; }
        }
        public UnityEvent OnMoveLeftOnceUp
        {
            get { if (onMoveLeftOnceUp!=null) return onMoveLeftOnceUp;
                onMoveLeftOnceUp =new UnityEvent();
                return onMoveLeftOnceUp;
            }
            set { onMoveLeftOnceUp = value; }
        }
        public UnityEvent OnMoveRightOnceUp
        {
            get { if (onMoveRightOnceUp!=null)  return onMoveRightOnceUp;
                onMoveRightOnceUp = new UnityEvent();
                return onMoveRightOnceUp;
            }
            set { onMoveRightOnceUp = value; }
        }

#region 生命周期

        protected void OnEnable()
        {
        }

        /// <summary>
        /// OnDestroy calls OnDisable by hand, and Unity also calls OnDisable on an enabled
        /// component before OnDestroy, so anything added to this method must tolerate running twice
        /// during destruction.
        /// </summary>
        protected void OnDisable()
        {
        }

#endregion


#region 扩展



        /// <summary>
        /// 清空事件
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public void ClearEvent(InputEventType _type)
        {
            // The chosen field is set to null rather than having its listeners removed, so the
            // event object and its serialized listeners are dropped from this component. Any raise
            // before the next property read does nothing, and that read starts again from an empty
            // event. Values without a case here reach the default branch and throw.
            switch (_type)
            {
                case InputEventType.OnClick:
                    onClick = null;
                    break;
                case InputEventType.OnDown:
                    onDown = null;
                    break;
                case InputEventType.OnDownStay:
                    onDownStay = null;
                    break;
                case InputEventType.OnUp:
                    onUp = null;
                    break;
                case InputEventType.OnCancel:
                    onCancel = null;
                    break;
                // OnCancelDown clears onCancelOnce and OnCancelUp clears onCancelOnceUp, so the
                // enum names and field names differ here and both pairs must be kept in step when
                // either side is renamed.
                case InputEventType.OnCancelDown:
                    onCancelOnce = null;
                    break;
                case InputEventType.OnCancelUp:
                    onCancelOnceUp = null;
                    break;
                case InputEventType.OnMoveUp:
                    onMoveUp = null;
                    break;
                case InputEventType.OnMoveDown:
                    onMoveDown = null;
                    break;
                case InputEventType.OnMoveLeft:
                    onMoveLeft = null;
                    break;
                case InputEventType.OnMoveRight:
                    onMoveRight = null;
                    break;
                case InputEventType.OnMoveUpOnce:
                    onMoveUpOnce = null;
                    break;
                case InputEventType.OnMoveDownOnce:
                    onMoveDownOnce = null;
                    break;
                case InputEventType.OnMoveLeftOnce:
                    onMoveLeftOnce = null;
                    break;
                case InputEventType.OnMoveRightOnce:
                    onMoveRightOnce = null;
                    break;
                // Throws ArgumentOutOfRangeException with the parameter name and the offending
                // value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(_type), _type, null);
            }
        }




        #endregion






        /// <summary>
        /// Every raise method passes the same two gates: Check must return false, and the field
        /// must be non-null. Reading the field instead of the OnClick property keeps a cleared
        /// event from being recreated just to fire nothing. For example, after
        /// ClearEvent(InputEventType.OnClick), onClick is null, so this call returns without
        /// invoking or allocating anything.
        /// </summary>
        protected void OnEvent_Click()
        {
            // Check is evaluated on every raise and nothing is cached here, so a change in the
            // kit's answer takes effect on the next call.
            if (!Check())
            {
                if (onClick != null)
                {
                    onClick.Invoke();
                }
            }
        }

        protected void OnEvent_Down()
        {
            if (!Check())
            {
                if (onDown != null)
                {
                    onDown.Invoke();
                }
            }
        }

        /// <summary>
        /// The event is raised once per call like the others, so whether it fires once or
        /// repeatedly depends entirely on how often the caller invokes this method.
        /// </summary>
        protected void OnEvent_DownStay()
        {
            if (!Check())
            {
                if (onDownStay != null)
                {
                    onDownStay.Invoke();
                }
            }
        }

        protected void OnEvent_Up()
        {
            if (!Check())
            {
                if (onUp != null)
                {
                    onUp.Invoke();
                }
            }
        }

        protected void OnEvent_Cancel()
        {
            if (!Check())
            {
                if (onCancel != null)
                {
                    onCancel.Invoke();
                }
            }
        }

        /// <summary>
        /// Raises the event that ClearEvent addresses as OnCancelDown.
        /// </summary>
        protected void OnEvent_CancelOnce()
        {
            if (!Check())
            {
                if (onCancelOnce != null)
                {
                    onCancelOnce.Invoke();
                }
            }
        }

        /// <summary>
        /// Raises the event that ClearEvent addresses as OnCancelUp.
        /// </summary>
        protected void OnEvent_CancelOnceUp()
        {
            if (!Check())
            {
                if (onCancelOnceUp != null)
                {
                    onCancelOnceUp.Invoke();
                }
            }
        }

        /// <summary>
        /// The plain move raises and their Once and OnceUp variants below differ only in which
        /// field they fire. This class keeps no record of what was raised before, so any ordering,
        /// such as Once before OnceUp, is left to the caller.
        /// </summary>
        protected void OnEvent_MoveUp()
        {
            if (!Check())
            {
                if (onMoveUp != null)
                {
                    onMoveUp.Invoke();
                }
            }
        }

        protected void OnEvent_MoveDown()
        {
            if (!Check())
            {
                if (onMoveDown != null)
                {
                    onMoveDown.Invoke();
                }
            }
        }

        protected void OnEvent_MoveLeft()
        {
            if (!Check())
            {
                if (onMoveLeft != null)
                {
                    onMoveLeft.Invoke();
                }
            }
        }

        protected void OnEvent_MoveRight()
        {
            if (!Check())
            {
                if (onMoveRight != null)
                {
                    onMoveRight.Invoke();
                }
            }
        }

        protected void OnEvent_MoveUpOnce()
        {
            if (!Check())
            {
                if (onMoveUpOnce != null)
                {
                    onMoveUpOnce.Invoke();
                }
            }
        }

        protected void OnEvent_MoveDownOnce()
        {
            if (!Check())
            {
                if (onMoveDownOnce != null)
                {
                    onMoveDownOnce.Invoke();
                }
            }
        }

        protected void OnEvent_MoveLeftOnce()
        {
            if (!Check())
            {
                if (onMoveLeftOnce != null)
                {
                    onMoveLeftOnce.Invoke();
                }
            }
        }

        protected void OnEvent_MoveRightOnce()
        {
            if (!Check())
            {
                if (onMoveRightOnce != null)
                {
                    onMoveRightOnce.Invoke();
                }
            }
        }

        protected void OnEvent_MoveUpOnceUp()
        {
            if (!Check())
            {
                if (onMoveUpOnceUp != null)
                {
                    onMoveUpOnceUp.Invoke();
                }
            }
        }

        protected void OnEvent_MoveDownOnceUp()
        {
            if (!Check())
            {
                if (onMoveDownOnceUp != null)
                {
                    onMoveDownOnceUp.Invoke();
                }
            }
        }

        protected void OnEvent_MoveLeftOnceUp()
        {
            if (!Check())
            {
                if (onMoveLeftOnceUp != null)
                {
                    onMoveLeftOnceUp.Invoke();
                }
            }
        }

        protected void OnEvent_MoveRightOnceUp()
        {
            if (!Check())
            {
                if (onMoveRightOnceUp != null)
                {
                    onMoveRightOnceUp.Invoke();
                }
            }
        }

        /// <summary>
        /// Calls OnDisable first and then drops the event references listed below. A raise method
        /// reached after this finds a null field and returns, though a property read would still
        /// create a new empty event.
        /// </summary>
        protected void OnDestroy()
        {
            OnDisable();
            onClick = null;
            onDown = null;
            onUp             = null;
            onCancel         = null;
            onCancelOnce     = null;
            onCancelOnceUp   = null;
            onMoveUp         = null;
            onMoveDown       = null;
            onMoveLeft       = null;
            onMoveRight      = null;
            onMoveUpOnce     = null;
            onMoveDownOnce   = null;
            onMoveLeftOnce   = null;
            onMoveRightOnce  = null;
            onMoveUpOnceUp   = null;
            onMoveDownOnceUp = null;
            onMoveLeftOnceUp = null;
            onMoveRightOnceUp= null;
        }
        /// <summary>
        /// Wraps the static OBRORIO_Kit.CheckBecauseOBRORIOIsDisable call, and a true result
        /// suppresses every OnEvent_ raise in this component.
        /// </summary>
        private bool Check()
        {
            return OBRORIO_Kit.CheckBecauseOBRORIOIsDisable();
        }
    }
}
