/*
 * Keeps one caption in step across the Text components shown under each state object of an
 * OBRORIO_Button on the same GameObject. Missing Text references are looked up on Awake, and again
 * whenever a SetText call finds NormalText empty. SetText then writes either to every Text found
 * or to the one for a single state, and reports false when the lookup or that state's Text is
 * missing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace OBRORIO.UI
{
    public class OBRORIO_ButtonText : MonoBehaviour
    {
        public OBRORIO_Button button;
        public UnityEngine.UI.Text NormalText; 
        public UnityEngine.UI.Text DownText; 
        public UnityEngine.UI.Text UpText;
        public UnityEngine.UI.Text ClickText;
        public UnityEngine.UI.Text DisabledText;

        private void Awake()
        {
            OnInit();
        }
        /// <summary>
        /// Fills in only the text fields left empty, each from the first Text under the matching
        /// state object; returns false when this GameObject has no OBRORIO_Button.
        /// </summary>
        private bool OnInit()
        {
            // Overwrites any button assigned in the Inspector with the one on this GameObject, so
            // a button on another object is never used.
            button = this.GetComponent<OBRORIO_Button>(); 

            if (!button)
                return false;

            if (!ClickText)
            {
                if (button.Click)
                {
                    // GetComponentInChildren returns only components on active GameObjects, so a
                    // state object that is inactive at this point leaves its text field empty.
                    // State objects without children are skipped entirely.
                    if (button.Click.transform.childCount > 0)
                        ClickText = button.Click.GetComponentInChildren<Text>();
                }
            }

            if (!NormalText)
            {
                if (button.Normal)
                {
                    if (button.Normal.transform.childCount > 0)
                        NormalText = button.Normal.GetComponentInChildren<Text>();
                }
            }

            if (!DownText)
            {
                if (button.Down)
                {
                    if (button.Down.transform.childCount > 0)
                        DownText = button.Down.GetComponentInChildren<Text>();
                }
            }
            if (!UpText)
            {
                if (button.Up)
                {
                    if (button.Up.transform.childCount > 0)
                        UpText = button.Up.GetComponentInChildren<Text>();
                }
            }
            if (!DisabledText)
            {
                if (button.Disabled)
                {
                    if (button.Disabled.transform.childCount > 0)
                        DisabledText = button.Disabled.GetComponentInChildren<Text>();
                }
            }

            return true;
        }

        public bool SetText(string _text)
        {
            // Returns false only when NormalText is still empty and no button exists. If the
            // button has no normal Text, it still goes on and sets whichever other Texts were
            // found, returning true even if none were.
            if (!NormalText && !OnInit())
                return false;
            if (NormalText)
                NormalText.text = _text;
            if (DownText)
                DownText.text = _text;
            if (ClickText)
               ClickText.text = _text;
            if (UpText)
              UpText.text = _text;
            if (DisabledText)
                DisabledText.text = _text;
            return true;
        }

        public bool SetText(ButtonState _state,string _text)
        {
            if (!NormalText && !OnInit())
                return false;

                // Only the named state's Text changes: SetText(ButtonState.Down, "OK") with no
                // DownText returns false and leaves the others untouched. Monitor has no Text and
                // just returns true, and an undefined enum value throws.
                switch (_state)
            {
                case ButtonState.Normal:
                    if (NormalText)
                        NormalText.text = _text;
                    else
                        return false;
                    break;
                case ButtonState.Down:
                    if (DownText)
                        DownText.text = _text;
                    else
                        return false;
                    break;
                case ButtonState.Up:
                    if (UpText)
                        UpText.text = _text;
                    else
                        return false;
                    break;
                case ButtonState.Click:
                    if (ClickText)
                        ClickText.text = _text;
                    else
                        return false;
                    break;
                case ButtonState.Disabled:
                    if (DisabledText)
                        DisabledText.text = _text;
                    else
                        return false;
                    break;
                case ButtonState.Monitor:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(_state), _state, null);
            }
            return true;
        }

    }
}
