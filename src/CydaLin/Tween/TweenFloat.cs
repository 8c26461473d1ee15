using UnityEngine;

namespace CydaLin.Tween
{
    /// <summary>
    /// A float value tweened from "from" to "to" by the Tweener on the same GameObject; subclasses
    /// say what the value is.
    /// </summary>
    public abstract class TweenFloat : MonoBehaviour
    {
        public float from;

        public float to = 1f;

        public abstract float current { get; set; }

        public void OnTween(float factor)
        {
            current = Mathf.LerpUnclamped(from, to, factor);
        }
    }
}
