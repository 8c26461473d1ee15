/*
 * Shows this object briefly as a screenshot effect. Awake registers the instance and hides the
 * object. OpenEffect shows it and sets IsRun, then one second later it hides the object again and
 * clears IsRun.
 */
using UnityEngine;
using UnityEngine.UI;

public class OBRORIO_UIScreenshot : MonoBehaviour
{
    
    static OBRORIO_UIScreenshot ins;
    protected static OBRORIO_UIScreenshot Ins
    {
        get
        {
            if (!ins)
            {
                ins = FindObjectOfType<OBRORIO_UIScreenshot>();
            }
            return ins;
        }
    }

    Image image;
    public Image Image
    {
        get 
        {
            if (!image)
            {
                Init();
            }
            return image;
        }
    }

    public bool IsRun;

    void Awake()
    {
        ins = this;
        Init();
    }

    void Init()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Is false while the effect is showing, so callers can avoid starting a second one on top of
    /// it.
    /// </summary>
    public static bool CanScreenshot 
    {
        get { return !Ins.IsRun; }
    }


    public static void OpenEffect(Texture2D _texture2D)
    {
        Ins.OnOpenEffect();
    }

    public void OnOpenEffect()
    {
        gameObject.SetActive(true);
        IsRun = true;
        // This uses the Normal time mode, so the one-second delay is timed by DelayedInvoke with
        // this component as its owner.
        OBRORIO.OBRORIO_Kit.DelayedInvoke(this, 1,()=>
            {
                gameObject.SetActive(false);
                IsRun = false;
            }, OBRORIO.Effect.OBRORIO_Typewriter.TimeModeType.Normal);
    }

    public void OnDestroy()
    {
        ins = null;
    }
}
