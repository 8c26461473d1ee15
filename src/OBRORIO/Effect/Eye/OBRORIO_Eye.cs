/*
 * Fades an Image between m_FadeColor and the same colour at zero alpha, to cover the view and
 * clear it again. Awake builds the transparent colour and finds the image, so it must run before
 * any fade; Start and scene loads can then fade in. FadeIn and FadeOut start a coroutine that
 * waits while m_IsFading is set, then starts BeginFade, which lerps the image colour over unscaled
 * time and runs the optional callback. The _NoWait variants skip that wait and start from the
 * image's current colour, so they can overlap a running fade.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using OBRORIO.Attribute;

namespace OBRORIO.Effect.Eye
{
    public class OBRORIO_Eye : OBRORIO_EffectBase
    {
        /// <summary>
        /// Child transform name looked up under this object in Awake and under L_VRMain after a
        /// scene load.
        /// </summary>
        private const string FadeImageName = "<unreadable>";

        [SerializeField]
        private Image m_FadeImage;
        /// <summary>
        /// Covering colour: fade-outs end on it, and fade-ins that wait for a running fade start
        /// from it.
        /// </summary>
        [SerializeField]
        private Color m_FadeColor;
        /// <summary>
        /// Shared by all fades; any call passing a duration other than 2 overwrites it, and later
        /// calls passing the default reuse it, so FadeOut(0.5f) followed by FadeIn() fades in over
        /// 0.5 seconds.
        /// </summary>
        [SerializeField]
        private float m_FadeDuration;
        [SerializeField ] private bool m_FadeInOnSceneLoad;

        [SerializeField] private bool m_FadeInOnStart;


        /// <summary>
        /// Set only by BeginFade; FadeIn and FadeOut poll it, the _NoWait variants ignore it.
        /// </summary>
        private bool m_IsFading;
        private float m_FadeStartTime;
        /// <summary>
        /// Built once in Awake, so later edits to m_FadeColor do not change it.
        /// </summary>
        private Color m_FadeOutColor;

        public bool IsFading
        {
            get
            {
                return this.m_IsFading;
            }
        }
        public bool IsOnStart
        {
            get
            {
                return m_FadeInOnStart;
            }

            set
            {
                m_FadeInOnStart = value;
            }
        }

        public bool IsOnSceneLoad
        {
            get
            {
                return m_FadeInOnSceneLoad;
            }

            set
            {
                m_FadeInOnSceneLoad = value;
            }
        }

        /// <summary>
        /// Runs before Start, so the image and transparent colour exist before Start's fade.
        /// </summary>
        private void Awake()
        {
            this.m_FadeOutColor = new Color(this.m_FadeColor.r, this.m_FadeColor.g, this.m_FadeColor.b, 0f);
            if (m_FadeImage == null)
            {
                // Find returns null for a missing child, and reading gameObject from it then
                // throws.
                this.m_FadeImage = base.transform.Find(FadeImageName).gameObject.GetComponent<Image>();               
            }
            // The image stays enabled from here on; what shows is governed only by its colour's
            // alpha.
            this.m_FadeImage.enabled = true;
        }

        private void Start()
        {
            if(m_FadeInOnStart)
            {
                // Covers the view at once, even if a running fade makes OnFadeIn wait before
                // BeginFade starts.
                this.m_FadeImage.color = this.m_FadeColor;
                FadeIn(null);
            }
        }

        private void OnLevelWasLoaded()
        {
            if(m_FadeInOnSceneLoad)
            {
                // After a load the image is taken from L_VRMain's children, replacing the one
                // found in Awake.
                m_FadeImage = OBRORIO_OBRORIO.L_VRMain.transform.Find(FadeImageName).gameObject.GetComponent<Image>();
                // Unity's bool check skips the colour reset for a destroyed image, but FadeIn
                // still starts.
                if (m_FadeImage)
                {
                    this.m_FadeImage.color = this.m_FadeColor;
                }
                FadeIn(null);
            }
        }

        public void FadeOut(Action _CallBack, float duration = 2f)
        {
            base.StartCoroutine(this.OnFadeOut(_CallBack, duration));
        }

        public void FadeOut(float duration = 2f)
        {
            base.StartCoroutine(this.OnFadeOut(null, duration));
        }

        private IEnumerator OnFadeOut(Action _CallBack, float duration = 2f)
        {
            if (duration != 2f)
            {
                this.m_FadeDuration = duration;
                while (this.m_FadeDuration != duration)
                {
                    this.m_FadeDuration = duration;
                }
            }

            // Polls once per frame end, so queued fades run one after another rather than
            // together.
            while (this.m_IsFading)
            {
                yield return new WaitForEndOfFrame();
            }

            base.StartCoroutine(this.BeginFade(_CallBack, this.m_FadeOutColor, this.m_FadeColor, this.m_FadeDuration));
            yield break;
        }

        public void FadeOut_NoWait(Action _CallBack, float duration = 2f)
        {
            if (duration != 2f)
            {
                this.m_FadeDuration = duration;
                while (this.m_FadeDuration != duration)
                {
                    this.m_FadeDuration = duration;
                }
            }
            // Starts from the present colour, so interrupting a half-done fade-in continues from
            // its current alpha without a jump.
            base.StartCoroutine(this.BeginFade(_CallBack, this.m_FadeImage.color, this.m_FadeColor, this.m_FadeDuration));
        }

        public void FadeOut_NoWait(float duration = 2f)
        {
            if (duration != 2f)
            {
                this.m_FadeDuration = duration;
                while (this.m_FadeDuration != duration)
                {
                    this.m_FadeDuration = duration;
                }
            }
            base.StartCoroutine(this.BeginFade(null, this.m_FadeImage.color, this.m_FadeColor, this.m_FadeDuration));
        }
        public void FadeIn(Action _CallBack, float duration = 2f)
        {
            base.StartCoroutine(this.OnFadeIn(_CallBack, duration));
        }

        public void FadeIn(float duration = 2f)
        {
           base.StartCoroutine(this.OnFadeIn(null, duration));
        }

        public void FadeIn_NoWait(Action _CallBack, float duration = 2f)
        {
            if (duration != 2f)
            {
                this.m_FadeDuration = duration;
                while (this.m_FadeDuration != duration)
                {
                    this.m_FadeDuration = duration;
                }
            }
            base.StartCoroutine(this.BeginFade(_CallBack, this.m_FadeImage.color, this.m_FadeOutColor, this.m_FadeDuration));
        }

        public void FadeIn_NoWait(float duration = 2f)
        {
            if (duration != 2f)
            {
                this.m_FadeDuration = duration;
                while (this.m_FadeDuration != duration)
                {
                    this.m_FadeDuration = duration;
                }
            }
            base.StartCoroutine(this.BeginFade(null, this.m_FadeImage.color, this.m_FadeOutColor, this.m_FadeDuration));
        }

        private IEnumerator OnFadeIn(Action _CallBack, float duration = 2f)
        {
            if (duration != 2f)
            {
                this.m_FadeDuration = duration;
                while (this.m_FadeDuration != duration)
                {
                    this.m_FadeDuration = duration;
                }
            }

            while (this.m_IsFading)
            {
                yield return new WaitForEndOfFrame();
            }
        
            // Always starts from the covering colour, unlike FadeIn_NoWait, which starts from the
            // current one.
            base.StartCoroutine(this.BeginFade(_CallBack, this.m_FadeColor, this.m_FadeOutColor, this.m_FadeDuration));
            yield break;
        }
        /// <summary>
        /// With duration 1 and frames of 0.3 s, t steps 0, 0.3, 0.6, 0.9; elapsed then reaches 1.2,
        /// the loop ends and endCol is set exactly.
        /// </summary>
        private IEnumerator BeginFade(Action _CallBack, Color startCol, Color endCol, float duration)
        {
            this.m_IsFading = true;
            float elapsed = 0f;
            while (elapsed <= duration)
            {
                this.m_FadeImage.color = Color.Lerp(startCol, endCol, elapsed / duration);
                // Unscaled time keeps fades running while Time.timeScale is 0.
                elapsed += Time.unscaledDeltaTime;
                yield return null;
            }
            this.m_FadeImage.color = endCol;
            // Cleared before the callback, so a callback can start another fade without waiting on
            // this one.
            this.m_IsFading = false;
            if (_CallBack != null)
            {                  
                _CallBack();
            }
        }
    }
}
