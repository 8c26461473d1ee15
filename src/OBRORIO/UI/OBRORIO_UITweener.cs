/*
 * Uses a Tweener component on the same GameObject as a two-state show/hide switch, and can also
 * turn a target GameObject on or off around it. Start fetches the Tweener and subscribes to its
 * forward-end and back-to-beginning events. Those callbacks are what move currentState between
 * Start and End. Callers use SetActive, ReStart, ReStartPlay or ReStatUnActive, which rewind the
 * Tweener through isForward and normalizedTime and re-enable it through the CurrentState setter.
 */
using UnityEngine;
using CydaLin.Tween;


namespace OBRORIO.UI
{
    [AddComponentMenu("OBRORIO/UI/Tweener/OBRORIO_UITweener")]
    public class OBRORIO_UITweener : MonoBehaviour
    {
        /// <summary>
        /// Read only in OnForwardToEnding, where Clamp is the only mode that adds behaviour beyond
        /// recording the End state.
        /// </summary>
        public enum WrapMode : int
        {
            PingPong,
            Loop,
            Clamp,
        }

        public enum StateTweener : int
        {
            Start,
            End
        }

        public WrapMode wrapMode = WrapMode.PingPong;

        /// <summary>
        /// Written only by the tween callbacks and ReStatUnActive; assigning the CurrentState
        /// property does not write here.
        /// </summary>
        private StateTweener currentState = StateTweener.Start;
        public StateTweener CurrentState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return currentState; }

            // Assigning only makes sure the Tweener is fetched and enabled, so every CurrentState
            // assignment below acts as "resume the tween".
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                if (UITweener == null)
                    UITweener = GetComponent<Tweener>();

                UITweener.enabled = true;
            }
        }

        public Tweener UITweener = null;

        public GameObject activeTarget = null;
        public GameObject ActiveTarget
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Falls back to this component's own GameObject and stores it in the field, so
                // later reads skip the lookup.
                if (activeTarget == null)
                { 
                    activeTarget = this.gameObject; 
                }
                return activeTarget; 
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { activeTarget = value; }
        }

        /// <summary>
        /// When true, SetActive(true) activates ActiveTarget before the tween resumes.
        /// </summary>
        public bool OnStartActive = false;
        /// <summary>
        /// When true, ActiveTarget is deactivated when the tween reaches its beginning, and also at
        /// its end in Clamp mode.
        /// </summary>
        public bool OnEndUnActive = false;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Start()
        {
            // Without a Tweener no callbacks are subscribed, so currentState never leaves Start.
            UITweener = this.GetComponent<Tweener>();

            if (UITweener)
            {
                UITweener.onForwardToEnding += OnForwardToEnding;
                UITweener.onBackToBeginning += OnBackToBeginning;
            }

            if (ActiveTarget == null)
            {
                ActiveTarget = this.gameObject;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void Update()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnForwardToEnding()
        {
            currentState = StateTweener.End;

            switch (wrapMode)
            {
                case WrapMode.PingPong:
                    break;
                case WrapMode.Loop:
                    break;
                case WrapMode.Clamp:
                    {
                        // Clamp rewinds to time 0 going forward, so the next SetActive or
                        // ReStartPlay plays from the start again.
                        ReStart();

                        if (OnEndUnActive && ActiveTarget)
                        {
                            ActiveTarget.SetActive(false);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void OnBackToBeginning()
        {
            currentState = StateTweener.Start;

            if (OnEndUnActive && ActiveTarget)
            {
                ActiveTarget.SetActive(false);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetActive(bool _active)
        {
            if (_active)
            {
                // Already shown, so nothing happens; showing twice does not replay.
                if (CurrentState == StateTweener.End)
                {
                    return;
                }

                if (OnStartActive && ActiveTarget)
                {
                    ActiveTarget.SetActive(true);
                }

                // Resumes the Tweener in whatever direction and time it currently has.
                CurrentState = StateTweener.End;

                return;
            }

            // Already hidden, so nothing happens.
            if (CurrentState == StateTweener.Start)
            {
                return;
            }

            // Resumes the Tweener without reversing it. Direction and time stay as they were.
            CurrentState = StateTweener.Start;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReStart()
        {
            if (UITweener)
            {
                UITweener.isForward = true;
                UITweener.normalizedTime = 0;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReStatUnActive()
        {
            if (UITweener)
            {
                UITweener.isForward = true;
                UITweener.normalizedTime = 0;

                // ActiveTarget falls back to this GameObject, so this call always has a target.
                ActiveTarget.SetActive(false);

                currentState = StateTweener.Start;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReStartPlay()
        {
            // For example, if currentState is End, the setter still enables the Tweener, but
            // SetActive(true) returns early and the target is not activated.
            ReStart();

            CurrentState = StateTweener.Start;

            SetActive(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Clamp_ReStartPlay()
        {
            // Has no Clamp-specific step; it behaves exactly like ReStartPlay.
            ReStartPlay();
        }
    }
}
