/*
 * Typewriter effect that writes into either a UI Text or a TextMesh on the same object, chosen by
 * TextType, and advances by scaled or unscaled frame time. OnReloadText stores the string in Info
 * and sets IsRun. Each Update writes the first Speed × timer characters through SetText and then
 * advances timer. When the count overruns Info, the caught exception calls OnFinish, which shows
 * the whole string, raises OnEnd and, in Loop mode, restarts the same string.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

namespace OBRORIO.Effect
{
    public class OBRORIO_Typewriter : OBRORIO_EffectBase
    {
        public enum TextModeType
        {
            TextUGUI,
            TextMesh
        }

        public enum TimeModeType
        {
            Normal,
            Unscaled
        }

        public enum PlayModeType
        {
            Clamp,
            Loop
        }


        public bool OnEnablePlay =false;
        public bool UseDefaultInfo =false;
        public TextModeType TextType =TextModeType.TextUGUI;
        public TimeModeType TimeMode =TimeModeType.Normal;
        public PlayModeType PlayMode =PlayModeType.Clamp;
        [Range(0, 100)]
        public int Speed =50;
        public UnityEvent OnStart;
        public UnityEvent OnEnd;
        
        [HideInInspector] public bool IsRun;
        private float timer;
        private Text mText;
        private TextMesh meshText;
        protected string Info;

        private float time
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unscaled time keeps typing while Time.timeScale is 0; any other enum value
                // throws.
                TimeModeType t=TimeMode;
                if(t==TimeModeType.Normal)
                {
                    return Time.deltaTime;
                }       
                else if(t==TimeModeType.Unscaled)
                {
                    return Time.unscaledDeltaTime;
                 }

                throw new ArgumentOutOfRangeException();

            }
        }

        public Text Text_UGUI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The component is looked up only when the cached field is empty, so a value
                // assigned through the setter takes precedence.
                if (!mText)
                {
                    mText = GetComponent<Text>();
                }

                return mText;

            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                mText = value;
            }
        }

        public TextMesh Text_Mesh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!meshText)
                {
                    meshText = GetComponent<TextMesh>();
                }

                return meshText;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                meshText = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Awake()
        {
            timer = 0;
            // Speed may be 0 in the inspector, which would never lengthen the prefix; this raises
            // it to at least 1.
            Speed = Mathf.Max(1, Speed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEnable()
        {
            if (OnEnablePlay)
            {
                // Info is set only by OnReloadText or a subclass, so this replays the last string
                // when the object is enabled again.
                OnReloadText(Info);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Update()
        {
            OnStartWriter();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnStartWriter()
        {
            if (IsRun)
            {
                try
                {
                    // Example: Speed 50 and timer 0.1 give 5 characters; with a 20-character Info,
                    // Substring throws once the count reaches 21, at a timer of about 0.42.
                    SetText(Info.Substring(0, (int)(Speed * timer)));
                    timer += time;
                }
                catch (Exception )
                {
                    OnFinish();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFinish()
        {
            // OnClearText empties the text, so it must run before the full Info is written, or the
            // final text would be blank.
            OnClearText();
            timer = 0;
            SetText(Info);
            try
            {
                OnEnd.Invoke();
            }
            catch (Exception )
            {
                Debug.Log("delegate is null");
            }

            if (PlayMode == PlayModeType.Loop)
            {
                // The reload resets timer to 0 and sets IsRun again, so the next Update replaces
                // the full text with an empty prefix and typing starts over.
                OnReloadText(Info);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnClearText()
        {
            SetText(string.Empty);
            IsRun = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnReloadText(string _Text)
        {
            Info = _Text;
            timer = 0;
            SetText(string.Empty);
            IsRun = true;
            OnStart.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetText(string _text)
        {
            TextModeType t = TextType;
            if (t == TextModeType.TextUGUI)
            {
                Text_UGUI.text = _text;
            }
            else if(t==TextModeType.TextMesh)
            {
                Text_Mesh.text = _text;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }
    }
}
