using System;
using UnityEngine;

namespace CydaLin.Tween
{
    /// <summary>
    /// Plays the float tweens on this GameObject: normalizedTime runs from 0 to 1 over duration
    /// seconds while enabled, forward or back. Arriving at an end turns the direction round, stops
    /// (disables itself) and raises that end's event.
    /// </summary>
    [AddComponentMenu("CydaLin/Tween/Tweener")]
    public class Tweener : MonoBehaviour
    {
        public float duration = 1f;

        public bool isForward = true;

        public event Action onForwardToEnding;

        public event Action onBackToBeginning;

        float _normalizedTime;

        public float normalizedTime
        {
            get { return _normalizedTime; }
            set
            {
                _normalizedTime = Mathf.Clamp01(value);
                foreach (TweenFloat tween in GetComponents<TweenFloat>())
                {
                    tween.OnTween(_normalizedTime);
                }
            }
        }

        void Update()
        {
            float step = duration > 0f ? Time.deltaTime / duration : 1f;
            float time = _normalizedTime + (isForward ? step : -step);
            if (isForward && time >= 1f)
            {
                normalizedTime = 1f;
                isForward = false;
                enabled = false;
                if (onForwardToEnding != null) onForwardToEnding();
            }
            else if (!isForward && time <= 0f)
            {
                normalizedTime = 0f;
                isForward = true;
                enabled = false;
                if (onBackToBeginning != null) onBackToBeginning();
            }
            else
            {
                normalizedTime = time;
            }
        }
    }
}
