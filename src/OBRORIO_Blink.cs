/*
 * Fades an Image on this object between OriginColor and TargetColor, like a screen-wide blink,
 * through one scene-wide instance reached by static methods. CloseEye fades toward TargetColor and
 * OpenEye fades back to OriginColor. Each call sets the start color, end color and duration,
 * queues its callback and sets the running flag. Update then advances a timer each frame until the
 * duration has passed, snaps to the end color, clears the flag and runs every queued callback.
 * CloseOpenEye chains an OpenEye onto the close callback so the two fades play in sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OBRORIO_Blink : MonoBehaviour
{
    protected Image _ChangeImage;
    /// <summary>
    /// Looks up the Image on this object on first use; if there is none, it adds a fully
    /// transparent one that does not block raycasts.
    /// </summary>
    public Image ChangeImage
    {
        get
        {
            if (_ChangeImage == null)
            {
                _ChangeImage = gameObject.GetComponent<Image>();
                if (_ChangeImage == null)
                {
                    _ChangeImage = gameObject.AddComponent<Image>();
                    _ChangeImage.color = new Color(0, 0, 0, 0);
                    _ChangeImage.raycastTarget = false;
                }
            }

            return _ChangeImage;
        }

        set => _ChangeImage = value;
    }

    [SerializeField] protected Color TargetColor;

    [SerializeField] protected float EffectDuration;

    private bool isRun;

    public bool IsRun => isRun;

    protected Color OriginColor;

    private static OBRORIO_Blink ins;

    protected static OBRORIO_Blink Ins
    {
        get
        {
            // Falls back to the first OBRORIO_Blink found in the scene when none has registered yet.
            if (!ins)
            {
                ins = FindObjectOfType<OBRORIO_Blink>();
            }

            return ins;
        }
    }

    /// <summary>
    /// The scene's instance becomes whichever object last ran Awake. Setting OriginColor here puts
    /// the image in its open state before any fade.
    /// </summary>
    private void Awake()
    {
        if (Ins != this)
        {
            ins = this;
        }

        ChangeImage.color = OriginColor;
    }

    private float timer;

    protected Color StartColor;
    protected Color EndColor;

    private void Update()
    {
        if (IsRun)
        {
            // Progress is timer / EffectDuration, so with a duration of 0.5 and a timer of 0.25
            // the color is halfway between start and end.
            if (timer <= EffectDuration)
            {
                ChangeImage.color = Color.Lerp(StartColor, EndColor, timer / EffectDuration);
                // Copies the color onto a custom material so shaders that read it follow the fade;
                // the default material is left untouched.
                if (ChangeImage.material && ChangeImage.material != ChangeImage.defaultMaterial)
                {
                    ChangeImage.material.color = ChangeImage.color;
                }

                timer += Time.deltaTime;
            }
            else
            {
                ChangeImage.color = EndColor;
                if (ChangeImage.material && ChangeImage.material != ChangeImage.defaultMaterial)
                {
                    ChangeImage.material.color = ChangeImage.color;
                }

                isRun = false;
                timer = 0;
                if (ActionList != null)
                {
                    InvokAction();
                }
            }
        }
    }

    protected List<Action> ActionList;

    /// <summary>
    /// Copies the list and clears it before invoking, so a callback that starts another fade, as
    /// CloseOpenEye does, queues its callback for that next fade and not this one.
    /// </summary>
    private void InvokAction()
    {
        Action[] actionsArray = ActionList.ToArray();
        ActionList.Clear();
        for (int i = 0; i < actionsArray.Length; i++)
        {
            actionsArray[i]?.Invoke();
        }
    }

    private void AddAction(Action _action)
    {
        if (ActionList == null)
        {
            ActionList = new List<Action>();
        }

        ActionList.Add(_action);
    }

    /// <summary>
    /// While a fade is running it continues from the current color, so the image does not jump. The
    /// new callback joins those already queued, and all of them run when the fade ends.
    /// </summary>
    public static void OpenEye(float _duration, Action _action)
    {
        if (Ins.IsRun)
        {
            Ins.StartColor = Ins.ChangeImage.color;
            Ins.EndColor = Ins.OriginColor;
            Ins.EffectDuration = _duration;
            Ins.AddAction(_action);
        }
        else
        {
            Ins.StartColor = Ins.TargetColor;
            Ins.EndColor = Ins.OriginColor;
            Ins.EffectDuration = _duration;
            Ins.AddAction(_action);
            Ins.isRun = true;
        }
    }

    public static void CloseEye(float _duration, Action _action)
    {
        if (Ins.IsRun)
        {
            Ins.StartColor = Ins.ChangeImage.color;
            Ins.EndColor = Ins.TargetColor;
            Ins.AddAction(_action);
            Ins.EffectDuration = _duration;
        }
        else
        {
            Ins.StartColor = Ins.OriginColor;
            Ins.EndColor = Ins.TargetColor;
            Ins.EffectDuration = _duration;
            Ins.AddAction(_action);
            Ins.isRun = true;
        }
    }

    public static void OpenEye(Action _action)
    {
        OpenEye(Ins.EffectDuration, _action);
    }

    public static void CloseEye(Action _action)
    {
        CloseEye(Ins.EffectDuration, _action);
    }

    /// <summary>
    /// The open fade starts only from inside the close callback, so it runs after the close fade
    /// has finished.
    /// </summary>
    public static void CloseOpenEye(Action _close, Action _open)
    {
        _close += () => { OpenEye(_open); };
        CloseEye(_close);
    }

    public static void CloseOpenEye(float _duration, Action _close, Action _open)
    {
        _close += () => { OpenEye(_duration, _open); };
        CloseEye(_duration, _close);
    }

    public static void CloseOpenEye(float _closeDuration, Action _close, float _openDuration, Action _open)
    {
        _close += () => { OpenEye(_openDuration, _open); };
        CloseEye(_closeDuration, _close);
    }

    /// <summary>
    /// Coroutine form of the same fade: it steps once per end of frame and runs one callback at the
    /// end, instead of using Update and the queue.
    /// </summary>
    private IEnumerator ChangeColor(Action _CallBack, Color startCol, Color endCol, float duration)
    {
        isRun = true;

        float t = 0;
        while (t <= duration)
        {
            ChangeImage.color = Color.Lerp(startCol, endCol, t / duration);
            if (ChangeImage.material && ChangeImage.material != ChangeImage.defaultMaterial)
            {
                ChangeImage.material.color = ChangeImage.color;
                Debug.Log(ChangeImage.material.color);
            }

            t += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        ChangeImage.color = endCol;
        isRun = false;

        _CallBack?.Invoke();
    }

    /// <summary>
    /// Clears the static reference so the next access searches the scene again.
    /// </summary>
    private void OnDestroy()
    {
        ins = null;
    }
}
