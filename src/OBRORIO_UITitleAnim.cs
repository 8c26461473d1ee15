/*
 * This sweeps a fill across a title image and a mask image, copying the title text onto the mask
 * every frame. Update calls ReStartPingPong, which advances Value from 0 toward 1 and then wraps.
 * That value maps to a position between StartPos and EndPos, and SetValue maps the position back
 * to one 0–1 fill shared by both images. PingPong bounces instead of wrapping and shares Value and
 * direction.
 */
using OBRORIO;
using UnityEngine;
using UnityEngine.UI;

public class OBRORIO_UITitleAnim : MonoBehaviour
{
    private Image ui_Animaton;       //UI图像
    public Image UI_Animaton 
    {
        get
        {
            if (ui_Animaton == null)
            {
                ui_Animaton = GetComponent<Image>();
            }
            return ui_Animaton;
        }

        set => ui_Animaton = value;
    }
    private Text ui_AnimatonText;       //UI图像的文本
    public Text UI_AnimatonText
    {
        get
        {
            if (ui_AnimatonText == null)
            {
                ui_AnimatonText = gameObject.FindChild<Text>(OBRORIO_Path.UI_UserVoice_TitleTextT);
            }
            return ui_AnimatonText;
        }

        set => ui_AnimatonText = value;
    }
    private Image ui_Mask;       //遮罩图像
    public Image UI_Mask
    {
        get
        {
            if (ui_Mask == null)
            {
                ui_Mask = gameObject.FindChild<Image>(OBRORIO_Path.UI_UserVoice_TitleTextM);
            }
            return ui_Mask;
        }

        set => ui_Mask = value;
    }
    private Text ui_MaskText;       //遮罩图像的文本
    public Text UI_MaskText
    {
        get
        {
            if (ui_MaskText == null)
            {
                // This is looked up beneath the mask object, using the same path as the title text
                // under this object.
                ui_MaskText = UI_Mask.gameObject.FindChild<Text>(OBRORIO_Path.UI_UserVoice_TitleTextT);
            }
            return ui_MaskText;
        }

        set => ui_MaskText = value;
    }

    [Range(1.0f, 10.0f)]
    public float Speed = 1;                             //速度
    [Range(0.0f, 1.0f)]
    public float Value = 0;                             //当前值
    float direction = 1.0f;                             //前进方向
    float offset;                                       //偏移值
    float StartPos = 280;                               //开始位置
    float EndPos = -280;                                //结束位置

    void Start()
    {

    }

    void OnEnable()
    {
        // Each enable restarts the sweep from an empty fill.
        Value = 0;
    }

    void Update()
    {
        ReStartPingPong();
    }

    /// <summary>
    /// 重新循环 往复运动
    /// </summary>
    public void ReStartPingPong()
    {
        // Value can step slightly past 1 before this reset. The clamped InverseLerp in SetValue
        // caps the fill at 1.
        if (Value >= 1)
        {
            Value = 0;
        }
        // With Speed 1 and direction 1, one sweep takes about one unscaled second.
        Value += Speed * Time.unscaledDeltaTime * (direction);
        // Example: Value 0.25 gives an offset of 280 + 0.25 × (−560) = 140.
        offset = Mathf.Lerp(StartPos, EndPos, Value);
        SetValue(offset);
    }

    /// <summary>
    /// 往复运动
    /// </summary>
    public void PingPong()
    {
        if (Value <= 0)
        {
            // This sets direction to ±0.1, which also makes ReStartPingPong ten times slower if it
            // runs afterwards.
            direction = 0.1f;
        }
        if (Value >= 1)
        {
            direction = -0.1f;
        }
        Value += Speed * Time.unscaledDeltaTime * (direction);
        offset = Mathf.Lerp(StartPos, EndPos, Value);
        SetValue(offset);
    }

    /// <summary>
    /// 设置值
    /// </summary>
    public void SetValue(float _value)
    {
        // InverseLerp undoes the Lerp, so an offset of 140 gives a fill of 0.25 again.
        float fill = Mathf.InverseLerp(StartPos, EndPos, _value);
        UI_Animaton.fillAmount = fill;
        UI_Mask.fillAmount = fill;
        UpdateText();
    }
    /// <summary>
    /// 更新文本
    /// </summary>
    public void UpdateText()
    {
        UI_MaskText.text = UI_AnimatonText.text;
    }
}
