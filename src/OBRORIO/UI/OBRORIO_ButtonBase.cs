/*
 * Base for pointer-driven buttons: Unity's enter, exit, down, up and click events are dropped
 * while the component is disabled or not interactable, and the rest go to virtual hooks that
 * subclasses override. Each state change hides every state GameObject and shows only the one for
 * the new state, with Disabled forced while not interactable. Down, up and click are also refused
 * unless the gap since the last accepted click exceeded Interval, measured at press time. Entering
 * Click records the button in a static registry keyed by concrete type and ID and resets the
 * previous holder, so buttons sharing a type and ID act like a radio group.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace OBRORIO.UI
{

    public class OBRORIO_ButtonBase : OBRORIO_OBRORIO,
          IPointerEnterHandler
        , IPointerExitHandler
        , IPointerUpHandler
        , IPointerDownHandler
        , IPointerClickHandler
    {
        ButtonState currentState;
        /// <summary>
        /// State to restore when interactable turns back on; it is saved only on a true-to-false
        /// change.
        /// </summary>
        ButtonState tempState;

        /// <summary>
        /// Private and not serialized, so it starts false, and while false every CurrentState
        /// assignment ends on Disabled.
        /// </summary>
        bool interactable;

        /// <summary>
        /// One optional GameObject per ButtonState; any left unassigned is skipped when states are
        /// shown or hidden.
        /// </summary>
        [HideInInspector] public GameObject Normal;
        [HideInInspector] public GameObject Down;
        [HideInInspector] public GameObject Up;
        [HideInInspector] public GameObject Click;
        [HideInInspector] public GameObject Disabled;
        [HideInInspector] public GameObject Monitor;


        [HideInInspector] public UnityEvent Event_Click;

        /// <summary>
        /// Groups buttons of the same concrete type: a click on one resets whichever button last
        /// clicked with the same ID.
        /// </summary>
        [HideInInspector] public int ID;

        /// <summary>
        /// Shared by every instance: concrete type, then ID, to the button that last entered Click.
        /// </summary>
        static Dictionary<System.Type, Dictionary<int, OBRORIO_ButtonBase>> AllTypeSelect = new Dictionary<System.Type,
            Dictionary<int, OBRORIO_ButtonBase>>();

        protected float LastTime;
        [HideInInspector] public float Interval;
        protected float IntervalTime;
        protected bool IsCanClick;
        /// <summary>
        /// Lets down, up and click through despite the interval; it is cleared after the next
        /// handled click.
        /// </summary>
        protected bool StartClick;

        public virtual bool Interactable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return interactable;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only a true-to-false change saves the state, so repeated false assignments keep
                // the first saved state.
                if (!value)
                {
                    if (interactable)
                    {
                        tempState = CurrentState;
                        CurrentState = ButtonState.Disabled;
                    }
                }

                interactable = value;

                // Setting true restores the saved state, even when the button was already
                // interactable.
                if (interactable)
                    CurrentState = tempState;
            }
        }

        public ButtonState CurrentState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return currentState;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                currentState = value;

                // Hiding every state object first leaves only the new state's object active.
                ResetState();

                switch (currentState)
                {
                    case ButtonState.Normal:
                        if (Normal)
                            Normal.SetActive(true);
                        break;
                    case ButtonState.Down:
                        if (Down)
                            Down.SetActive(true);
                        break;
                    case ButtonState.Up:
                        if (Up)
                            Up.SetActive(true);
                        break;
                    case ButtonState.Click:
                        if (Click)
                            Click.SetActive(true);
                        // Reaching Click also claims the selection slot for this type and ID.
                        SetSelect();
                        break;
                    case ButtonState.Disabled:
                        if (Disabled)
                            Disabled.SetActive(true);
                        break;
                    case ButtonState.Monitor:
                        if (Monitor)
                            Monitor.SetActive(true);
                        break;
                }

                // Checked after the switch, so a non-interactable button ends on Disabled; a Click
                // assignment while disabled still runs SetSelect but then shows Disabled.
                if (!Interactable)
                {
                    currentState = ButtonState.Disabled;
                    ResetState();
                    if (Disabled)
                        Disabled.SetActive(true);
                }
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEnable()
        {
        }

        /// <summary>
        /// IPointerEnterHandler接口被成功调用的时候执行OnEnter方法
        /// </summary>
        /// <param name="eventData"></param>

        [MethodImpl(MethodImplOptions.NoInlining)]

        public void OnPointerEnter(PointerEventData eventData)
        {

            // Enter and exit are gated only by enabled and Interactable, not by the click
            // interval.
            if (!enabled) return;
            if (!Interactable) return;
            OnEnter(eventData);
        }
        /// <summary>
        /// IPointerExitHandler接口被成功调用的时候执行OnExit方法
        /// </summary>
        /// <param name="eventData"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void OnPointerExit(PointerEventData eventData)
        {
            if (!enabled) return;
            if (!Interactable) return;
            OnExit(eventData);
        }
        /// <summary>
        /// IPointerUpHandler接口被成功调用的时候执行OnUp方法
        /// </summary>
        /// <param name="eventData"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]


        public void OnPointerUp(PointerEventData eventData)
        {
            if (!enabled) return;
            if (!Interactable) return;
            // A release is handled only if the preceding press passed the interval check or
            // StartClick is set.
            if (!IsCanClick && !StartClick) return;
            OnUp(eventData);
        }
        /// <summary>
        /// IPointerDownHandler接口被成功调用的时候执行OnDown方法
        /// </summary>
        /// <param name="eventData"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void OnPointerDown(PointerEventData eventData)
        {
            // Runs before the other checks, so every press, even on a disabled component,
            // refreshes IsCanClick for the up and click that follow.
            CheckCanClick();

            if (!enabled) return;

            if (!Interactable) return;

            if (!IsCanClick && !StartClick) return;

            OnDown(eventData);
        }
        /// <summary>
        /// IPointerClickHandler接口被成功调用的时候执行OnClick方法
        /// </summary>
        /// <param name="eventData"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void OnPointerClick(PointerEventData eventData)
        {

            if (!enabled) return;

            if (!Interactable) return;
            if (!IsCanClick && !StartClick) return;

            OnClick(eventData);
            // The interval for the next press counts from this accepted click.
            LastTime = Time.unscaledTime;

            if (!StartClick) return;
            StartClick = false;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void CheckCanClick()
        {
            // Strictly greater: with Interval 0.5 and LastTime 10.0, a press at 10.3 gives 0.3 and
            // is refused, while one at 10.6 gives 0.6 and is accepted.
            IntervalTime = Time.unscaledTime - LastTime;

            if (IntervalTime > Interval)
            {
                IsCanClick = true;
            }
            else
            {

                IsCanClick = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnEnter(PointerEventData eventData) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnExit(PointerEventData eventData) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDown(PointerEventData eventData) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnUp(PointerEventData eventData) { }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnClick(PointerEventData eventData)
        {
            Event_Click.Invoke();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        void SetSelect()
        {
            System.Type TempType;

            Dictionary<int, OBRORIO_ButtonBase> TempDic;
            OBRORIO_ButtonBase TempButton;

            // GetType gives the runtime type, so a subclass and its base never share a group even
            // with the same ID.
            TempType = GetType();

            if (AllTypeSelect.ContainsKey(TempType))
            {
                TempDic = AllTypeSelect[TempType];
            }
            else
            {
                TempDic = new Dictionary<int, OBRORIO_ButtonBase>();
                AllTypeSelect.Add(TempType, TempDic);
            }

            if (!TempDic.ContainsKey(ID))
            {
                // A null placeholder lets the check below treat a new ID like one whose holder is
                // gone.
                TempDic.Add(ID, null);
            }

            if (TempDic[ID] != this)
            {
                TempButton = TempDic[ID];
                // Unity's bool conversion is also false for a destroyed button, so a stale entry
                // is simply replaced.
                if (TempButton)
                {
                    // A non-interactable previous holder is not reset and keeps showing Disabled.
                    if (TempButton.Interactable)
                    {
                        TempButton.OnReset();
                    }
                }
                TempDic[ID] = this;
            }
        }
        /// <summary>
        /// Called on the previous holder when another button of the same type and ID takes the
        /// selection; it does nothing here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public virtual void OnReset()
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]

        public void ResetState()
        {
            if (Normal)
                Normal.SetActive(false);

            if (Down)
                Down.SetActive(false);

            if (Up)
                Up.SetActive(false);

            if (Click)
                Click.SetActive(false);

            if (Monitor)
                Monitor.SetActive(false);

            if (Disabled)
                Disabled.SetActive(false);
        }
        /// <summary>
        /// Classifies a swipe by its larger axis, and moves shorter than _SwipeWidth give NONE.
        /// From (100,100) to (160,120) with width 50: the distance is about 63.2 and the delta
        /// (60,20), so Right. Equal axes fall to Up or Down.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        public BMDirection CheckDirection(Vector2 _Start, Vector2 _End, float _SwipeWidth)
        {
            if (Vector2.Distance(_Start, _End) < _SwipeWidth)
                return BMDirection.NONE;

            Vector2 v = _End - _Start;
            if (Mathf.Abs(v.x) > Mathf.Abs(v.y))
                if (v.x > 0f)
                {
                    return BMDirection.Right;
                }
                else
                    return BMDirection.Left;
            else
            {
                if (v.y > 0f)
                    return BMDirection.Up;
                else
                    return BMDirection.Down;
            }
        }

        /// <summary>
        /// Returns the button that last entered Click for exactly this type and ID, or null if none
        /// is recorded or it was destroyed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OBRORIO_ButtonBase FindSelectButton(System.Type _type, int _id)
        {
            Dictionary<int, OBRORIO_ButtonBase> TempDic;
            OBRORIO_ButtonBase TempButton;
            if (AllTypeSelect.TryGetValue(_type, out TempDic) && TempDic != null)
                if (TempDic.TryGetValue(_id, out TempButton) && TempButton != null)
                {
                    return TempButton;
                }
            return null;
        }
    }
}
