// Stands in for the Highlighting System plug-in (namespace HighlightingSystem): written from the
// callers in src/. A plain renderer: the components keep their state and draw nothing.
using UnityEngine;

namespace HighlightingSystem
{
    /// <summary>The per-object highlight state.</summary>
    public class Highlighter : MonoBehaviour
    {
        /// <summary>Whether constant highlighting is on.</summary>
        public bool constant;
        /// <summary>The colour of constant highlighting.</summary>
        public Color constantColor = Color.white;
        /// <summary>The base colour.</summary>
        public Color color = Color.white;
        /// <summary>The fade time given to the last ConstantOn.</summary>
        public float tweenDuration = 0.25f;

        public void ConstantOn(Color color, float time = 0.25f)
        {
            constantColor = color;
            tweenDuration = time;
            constant = true;
        }

        public void ConstantOffImmediate() { constant = false; }
    }

    /// <summary>The camera-side image effect base: renders and composites nothing here.</summary>
    public class HighlightingBase : MonoBehaviour
    {
        protected virtual void RenderHighlighting(RenderTexture src) { }
        protected virtual void BlitHighlighting(RenderTexture src, RenderTexture dst) { }
    }
}
