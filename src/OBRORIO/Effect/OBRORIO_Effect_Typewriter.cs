/*
 * Types a stored string into this object's TextMesh, showing a longer prefix each frame.
 * OnReloadText stores the string and sets isActive. Each Update then shows the first Speed × timer
 * characters and adds the frame's delta time. Once that count passes the string's length,
 * Substring throws, and the catch calls OnFinish, which stops typing, shows the whole string and
 * raises OnEnd.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;

namespace OBRORIO.Effect
{
    public class OBRORIO_Effect_Typewriter : OBRORIO_EffectBase
    {
        [Range(0, 10)]
        public int Speed;
        public UnityEvent OnStart;
        public UnityEvent OnEnd;

        [HideInInspector] public bool isActive;
        private float timer;
        private string words;
        private TextMesh mText;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Start()
        {
            timer = 0;
            // The inspector range allows 0, which would keep the prefix empty forever; raising it
            // to 1 lets the typing reach the end.
            Speed = Mathf.Max(1, Speed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEnable()
        {
            mText = GetComponent<TextMesh>();
            mText.text = string.Empty;
            timer = 0;
            OnStart.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
            OnStartWriter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnStartWriter()
        {
            if (isActive)
            {
                try
                {
                    // Example: Speed 5 and timer 1.3 give 6 characters; the timer advances only
                    // after the text is set, so the first frame after a reload shows nothing.
                    mText.text = words.Substring(0, (int)(Speed * timer));
                    timer += Time.deltaTime;
                }
                catch (System.Exception)
                {
                    OnFinish();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFinish()
        {
            // Clearing first sets isActive false so Update stops, and the full string written
            // afterwards is not emptied again.
            OnClearText();
            timer = 0;
            GetComponent<TextMesh>().text = words;

            try
            {
                OnEnd.Invoke();
            }
            catch
            {
                Debug.Log("delegate is null");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnClearText()
        {
            mText = GetComponent<TextMesh>();
            mText.text = string.Empty;
            isActive = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReloadText(string _Text)
        {
            words = _Text;
            timer = 0;
            mText = GetComponent<TextMesh>();
            mText.text = string.Empty;
            isActive = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IsTypewriter(bool _isActive)
        {
            isActive = _isActive;
        }
}
}
