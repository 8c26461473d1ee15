/*
 * Runs delayed callbacks from coroutines, with time advanced by OBRORIO_Kit.DeltaTime for the
 * selected TimeMode. In simple mode, StartTimer with no argument or one float waits `time` seconds
 * and raises OnEndTime; OnEnable can restart it automatically, and it neither checks nor sets
 * IsRun. In sequence mode, the other StartTimer overloads refuse to start while IsRun is set,
 * activate the object, run TimeAction steps one after another, then set the object's active state
 * to the requested value and clear IsRun. Reset stops both kinds by halting every coroutine on the
 * component.
 */
namespace OBRORIO
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using UnityEngine.Events;

    [AddComponentMenu("OBRORIO/Tools/OBRORIO_TimerEvent")]
    public class OBRORIO_TimerEvent : MonoBehaviour
    {
        /// <summary>
        /// Chooses which delta the DeltaTime property returns each frame.
        /// </summary>
        public OBRORIO.Effect.OBRORIO_Typewriter.TimeModeType TimeMode;
        /// <summary>
        /// When true, enabling the component starts a simple timer with the stored time.
        /// </summary>
        public bool AutoReStart;
        /// <summary>
        /// Set while a sequence runs; simple timers ignore it.
        /// </summary>
        public bool IsRun;
        [Tooltip("等待指定时间后触发事件(单位:秒)")]
        public float time;
        public UnityEvent OnEndTime;

        public float DeltaTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return OBRORIO_Kit.DeltaTime(this.TimeMode);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            if (this.AutoReStart)
            {
                this.StartTimer();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            // Deactivating the object stops its coroutines, so a running sequence can no longer clear IsRun itself.
            if (!base.gameObject.activeInHierarchy)
            {
                this.IsRun = false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartTimer()
        {
            // No IsRun check, so repeated calls start overlapping timers, and each one raises
            // OnEndTime.
            base.StartCoroutine(this.WaitTime(this.time));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartTimer(float _time)
        {
            // Stores the duration, so a later parameterless StartTimer reuses it.
            this.time = _time;
            base.StartCoroutine(this.WaitTime(this.time));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerator WaitTime(float _time)
        {
            float timer = 0f;
            // The delta is added before the comparison. For example, with time 0.05 and a delta of
            // 0.02 per frame, the totals are 0.02 and 0.04 (keep waiting), then 0.06, which ends
            // the loop; a time of 0 ends it on the first check, as long as the delta is not
            // negative.
            while ((timer += this.DeltaTime) < _time)
            {
                // Disabling the component does not stop its coroutines, so the timer checks
                // enabled itself and abandons the wait silently.
                if (!base.enabled)
                {
                    yield break;
                }

                // Resumes once per frame, after rendering.
                yield return new WaitForEndOfFrame();
            }

            if (base.enabled)
            {
                // Not raised if the component was disabled on the last frame of the wait.
                this.OnEndTime.Invoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartTimer(float _startTime, Action _ation, bool _endActiveObj = false)
        {
            if (this.IsRun)
            {
                return false;
            }

            this.IsRun = true;
            // Coroutines cannot start on an inactive GameObject, so the object is activated first.
            base.gameObject.SetActive(true);
            base.StartCoroutine(this.WaitTime(_endActiveObj, new TimeAction[] { new TimeAction(_startTime, _ation) }));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartTimer(float _startTime, Action _startAtion, float _endTime, Action _endAction, bool _endActiveObj = false)
        {
            if (this.IsRun)
            {
                return false;
            }

            this.IsRun = true;
            base.gameObject.SetActive(true);
            // Step times are sequential, not absolute: with (1, A) and (2, B), A runs about 1
            // second after the start and B about 3 seconds after the start.
            base.StartCoroutine(this.WaitTime(_endActiveObj, new TimeAction[] { new TimeAction(_startTime, _startAtion), new TimeAction(_endTime, _endAction) }));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartTimer(float _startTime, Action _startAtion, float _afterTime, Action _afteration, float _endTime, Action _endAction, bool _endActiveObj = false)
        {
            if (this.IsRun)
            {
                return false;
            }

            this.IsRun = true;
            base.gameObject.SetActive(true);
            base.StartCoroutine(this.WaitTime(_endActiveObj, new TimeAction[] { new TimeAction(_startTime, _startAtion), new TimeAction(_afterTime, _afteration), new TimeAction(_endTime, _endAction) }));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartTimer(bool _endActiveObj, params TimeAction[] _time)
        {
            if (this.IsRun)
            {
                return false;
            }

            this.IsRun = true;
            base.gameObject.SetActive(true);
            base.StartCoroutine(this.WaitTime(_endActiveObj, _time));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartTimer(params TimeAction[] _time)
        {
            if (this.IsRun)
            {
                return false;
            }

            this.IsRun = true;
            base.gameObject.SetActive(true);
            // Without the flag, the object is deactivated when the sequence finishes.
            base.StartCoroutine(this.WaitTime(false, _time));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IEnumerator WaitTime(bool _endActiveObj, params TimeAction[] _time)
        {
            // With an empty array, the coroutine reaches its final lines before StartCoroutine
            // returns, so the object gets its end state and IsRun is cleared at once.
            for (int index = 0; index < _time.Length; index++)
            {
                float waitTime = _time[index].Time;
                float timer = 0f;
                // Leaves the wait early if the component is disabled.
                while ((timer += this.DeltaTime) < waitTime && base.enabled)
                {
                    yield return new WaitForEndOfFrame();
                }

                // A disabled component skips this step's callback and all remaining steps, but
                // still falls through to the end state below.
                if (!base.enabled)
                {
                    break;
                }

                // A step with a null Call acts as a pure delay.
                if (_time[index].Call != null)
                {
                    _time[index].Call.Invoke();
                }

                // The callback itself may disable the component, which stops the sequence before
                // the next wait.
                if (!base.enabled)
                {
                    break;
                }
            }

            // Runs on normal completion and on early exit alike.
            base.gameObject.SetActive(_endActiveObj);
            this.IsRun = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActiveObj(bool _active)
        {
            base.gameObject.SetActive(_active);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            this.IsRun = false;
            // Stops simple timers as well and leaves the object's active state unchanged.
            base.StopAllCoroutines();
        }
    }
}
