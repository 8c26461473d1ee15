/*
 * Fills a UI Text with LanguageMain's message keyed by this object's PathName. Init is registered
 * as a LanguageMain callback on Awake, and Save returns the Text's current contents.
 */
using UnityEngine;
using UnityEngine.UI;
using DALMEVIA.Language;

/// <summary>
/// 多语言
/// </summary>
[RequireComponent(typeof(Text), typeof(RectTransform))]
public class LanguageObject : GObject
{
    private Text text; //文本。
    private void Awake()
    {
        LanguageMain.Ins.AddEventInit(Init);
    }
    public void Init()
    {
        Tex.text = LanguageMain.Ins.GetMessage(PathName);
    }
    public string Save()
    {
        return Tex.text;
    }
    public Text Tex
    {
        get
        {
            if (text == null)
            {
                // Cached on first access, so Init and Save share one component lookup.
                text = GetComponent<Text>();
            }
            return text;
        }
    }
}
