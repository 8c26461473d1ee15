/*
 * Fires UnityEvents for one named animator state: on enter, update, exit and end, at set times
 * within each pass through the state, and on chosen MonoBehaviour lifecycle messages. OnClipEnter,
 * OnAlipUpdate and OnAlipExit receive state info routed from the animator and act only when it
 * matches StateName, except that OnAlipUpdate stores the info for any state. Entering starts two
 * coroutines: one raises ClipEnd after the state's length, and the other polls StateInfo each
 * frame and fires each time event once per loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

namespace OBRORIO
{
    [AddComponentMenu("OBRORIO/Action/OBRORIO_Clip")]
    public class OBRORIO_Clip : OBRORIO_ClipBase
    {
        public string StateName;
        public AnimatorStateInfo StateInfo;
        /// <summary>
        /// Set on entry to speed × 60 × length. For example, speed 1 and length 2 s give 120, the
        /// scale that each ClipTime in Events is compared against.
        /// </summary>
        public float LenghtTime;
        public UnityEvent ClipEnter;
        public UnityEvent ClipExit;
        public UnityEvent ClipEnd;

        private bool isLoop;
        public bool IsLoop
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isLoop;
            }
        }

        /// <summary>
        /// Counts the whole loops the time-event coroutine has already handled; reset to 0 on each
        /// entry.
        /// </summary>
        public int LoopCount;
        public int Layer;
        public bool IsUpdate;

        [HideInInspector] public UnityEvent ClipOnUpdate;
        public ClipEventType ClipType;
        [Flags] public enum ClipEventType
        {
            Clip_Enter = 1,
            Clip_Update = 2,
            Clip_End = 4,
            Clip_TimeEvent = 8,
            Clip_Exit = 16
        }

        /// <summary>
        /// Bit flags chosen in the Inspector. For example, OnStart | OnDestroy (18) makes only
        /// On_Start and On_Destroy fire.
        /// </summary>
        public MonoEventType MEventType;
        [Flags]
        public enum MonoEventType
        {
            OnAwake = 1,
            OnStart = 2,
            OnEnable = 4,
            OnDisable = 8,
            OnDestroy = 16,
        }

        public ClipTimeEvent[] Events;
        [Serializable]
        public struct ClipTimeEvent
        {
            /// <summary>
            /// Compared with the fraction of the current loop multiplied by LenghtTime, not with
            /// seconds.
            /// </summary>
            public float ClipTime;
            public UnityEvent OnTimeEvent;
            /// <summary>
            /// Set once the event fires, so it fires only once per loop. ResetEvent clears it, and
            /// so does the start of each new loop.
            /// </summary>
            [HideInInspector]
            public bool EventFinish;
        }

        public float CurrentSchedule
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Takes the fraction of the current loop: normalizedTime 2.3 gives 2 here and a
                // result of 0.3.
                int currentInt = (int)StateInfo.normalizedTime;
                return StateInfo.normalizedTime - currentInt;
            }
        }
        public float CurrentFrame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Gives progress in 60-per-second units; for example, 0.3 of a 2 s state gives 36.
                return CurrentSchedule * StateInfo.length * 60;
            }
        }
        private float schedule;
        private Coroutine timeEventRoutine;

        public UnityEvent On_Awake;

        public UnityEvent On_Start;

        public UnityEvent On_Enable;

        public UnityEvent On_Disable;

        public UnityEvent On_Destroy;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Awake()
        {
            if (Ator == null)
            {
                Ator = GetComponent<Animator>();
            }
            // Starts from a default state info until OnClipEnter or OnAlipUpdate supplies one.
            StateInfo = new AnimatorStateInfo();
            // Each lifecycle handler fires its event only when its flag is set in MEventType.
            if ((MEventType & MonoEventType.OnAwake) != 0)
            {
                On_Awake.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start()
        {
            if ((MEventType & MonoEventType.OnStart) != 0)
            {
                On_Start.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEnable()
        {
            if ((MEventType & MonoEventType.OnEnable) != 0)
            {
                On_Enable.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnDisable()
        {
            if ((MEventType & MonoEventType.OnDisable) != 0)
            {
                On_Disable.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckClip(AnimatorStateInfo _stateInFo)
        {
            if (_stateInFo.IsName(this.StateName))
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnClipEnter(AnimatorStateInfo _stateInFo)
        {
            if (CheckClip(_stateInFo))
            {
                this.StateInfo = _stateInFo;
                this.LoopCount = 0;
                // ResetEvent loops over Events without checking it, so the check has to be made
                // here.
                if (this.Events != null)
                {
                    this.ResetEvent();
                }
                ClipEnter.Invoke();
                this.LenghtTime = this.StateInfo.speed * 60 * this.StateInfo.length;
                // ClipEnd fires StateInfo.length seconds after entry. This coroutine is not kept
                // in a field, so OnAlipExit does not stop it.
                base.StartCoroutine(this.OnAlipEnd());
                // Stopping any earlier poll first keeps one time-event coroutine running when the
                // state is entered again before an exit.
                if (this.timeEventRoutine != null)
                {
                    base.StopCoroutine(this.timeEventRoutine);
                }
                this.timeEventRoutine = base.StartCoroutine(this.ClipTargetTimeEvent(Layer));
                // Set after the coroutine starts. The coroutine waits for the end of the frame
                // before its first IsLoop read, so it sees this value.
                this.isLoop = StateInfo.loop;
                return;
            }
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAlipUpdate(AnimatorStateInfo _stateInFo)
        {
            // Stored before the name check, so whichever state the animator reports becomes the
            // info that the time-event coroutine polls.
            this.StateInfo = _stateInFo;
            if (IsUpdate)
            {
                if (this.CheckClip(_stateInFo))
                {
                    ClipOnUpdate.Invoke();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnAlipExit(AnimatorStateInfo _stateInFo)
        {
            if (this.CheckClip(_stateInFo))
            {
                this.StateInfo = _stateInFo;
                if (this.timeEventRoutine != null)
                {
                    base.StopCoroutine(this.timeEventRoutine);
                    this.timeEventRoutine = null;
                }
                this.ClipExit.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator OnAlipEnd()
        {
            yield return new WaitForSeconds(this.StateInfo.length);
            ClipEnd.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator ClipTargetTimeEvent(int layer)
        {
            this.LenghtTime = this.StateInfo.speed * 60 * this.StateInfo.length;
            yield return new WaitForEndOfFrame();
            // Polls once per frame while Events is set. Only a non-looping state leaves through
            // break; a looping one runs until OnAlipExit or a new entry stops it.
            while (this.Events != null)
            {
                int currentInt = (int)StateInfo.normalizedTime;
                this.schedule = StateInfo.normalizedTime - currentInt;
                if (this.IsLoop)
                {
                    // The whole-loop count has moved one past LoopCount, so a new pass has begun:
                    // clear every flag so the events can fire again. For example, normalizedTime
                    // 1.1 with LoopCount 0 clears them and sets LoopCount to 1.
                    if (currentInt - this.LoopCount == 1)
                    {
                        for (int i = 0; i < this.Events.Length; i++)
                        {
                            this.Events[i].EventFinish = false;
                        }
                        this.LoopCount = this.LoopCount + 1;
                    }
                }
                else if (currentInt - this.LoopCount >= 1)
                {
                    // LoopCount stays 0 for a non-looping state, so polling ends once
                    // normalizedTime reaches 1, after one full pass.
                    break;
                }
                // Scales the fraction to LenghtTime units: 0.5 of a LenghtTime of 120 gives 60.
                this.schedule = schedule * this.LenghtTime;
                for (int i = 0; i < this.Events.Length; i++)
                {
                    if (this.schedule >= this.Events[i].ClipTime)
                    {
                        if (!this.Events[i].EventFinish)
                        {
                            this.Events[i].OnTimeEvent.Invoke();
                            // Events holds structs, so writing through the array index changes the
                            // stored element itself.
                            this.Events[i].EventFinish = true;
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
                yield return new WaitForEndOfFrame();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetEvent()
        {
            for (int i = 0; i < Events.Length; i++)
            {
                Events[i].EventFinish = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RePlayStateClip()
        {
            // Calls the inherited PlayClip overloads with the state name, the layer and time 0,
            // then clears the fired flags so every time event can fire again.
            PlayClip(StateName, Layer, 0f);
            PlayClip();
            this.ResetEvent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDestroy()
        {
            if ((MEventType & MonoEventType.OnDestroy) != 0)
            {
                On_Destroy.Invoke();
            }
        }
    }
}
