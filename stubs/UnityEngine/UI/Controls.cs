// Stands in for the Unity engine: UnityEngine.UI controls (Selectable, Button, Toggle, Slider, Scrollbar, InputField, Dropdown, ScrollRect).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
    }

    // Pointer down on an interactable control selects it in the current EventSystem, as in Unity.
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = new Color32(255, 255, 255, 255), highlightedColor = new Color32(245, 245, 245, 255) };
        public bool interactable { get; set; } = true;

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (interactable && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
        }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A click on an active, interactable button invokes onClick.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public bool isOn { get; set; }

        // A click on an active, interactable toggle flips it.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && interactable) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        // The value stays within minValue..maxValue (Unity's defaults 0 and 1; a scene sets its own), re-clamped when they change.
        float m_Value, m_Min, m_Max = 1f;
        public float minValue { get => m_Min; set { m_Min = value; this.value = m_Value; } }
        public float maxValue { get => m_Max; set { m_Max = value; this.value = m_Value; } }
        public virtual float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_Min, m_Max); }
    }

    public class Scrollbar : Selectable
    {
        float m_Value, m_Size = 0.2f;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        string m_Text = string.Empty;
        public ContentType contentType { get; set; }
        public Graphic placeholder { get; set; }

        // Integer, decimal and pin fields keep only the characters Unity's validation lets through (digits, a leading '-', one '.' or ',' for decimals).
        public string text
        {
            get => m_Text;
            set
            {
                value = (value ?? string.Empty).Replace("\0", string.Empty);
                bool integer = contentType == ContentType.IntegerNumber || contentType == ContentType.Pin, dec = contentType == ContentType.DecimalNumber;
                if (integer || dec)
                {
                    var sb = new System.Text.StringBuilder();
                    foreach (var ch in value)
                    {
                        var s = sb.ToString();
                        if ((ch >= '0' && ch <= '9') || (ch == '-' && s.Length == 0) ||
                            (dec && (ch == '.' || ch == ',') && s.IndexOf('.') < 0 && s.IndexOf(',') < 0)) sb.Append(ch);
                    }
                    value = sb.ToString();
                }
                m_Text = value;
            }
        }

        // No caret or keyboard is simulated, so moving the caret and taking focus change nothing that can be read back.
        public void MoveTextEnd(bool shift) { }
        public void ActivateInputField() { }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        int m_Value;
        // Filled in the scene in Unity; here tests fill it. The value is clamped to it.
        public List<OptionData> options { get; set; } = new List<OptionData>();

        // As in Unity, with no options the value stays put; otherwise it is clamped to the options.
        public int value
        {
            get => m_Value;
            set { if (value == m_Value || options.Count == 0) return; m_Value = Mathf.Clamp(value, 0, options.Count - 1); }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public bool vertical { get; set; } = true;
    }
}
