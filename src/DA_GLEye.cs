/*
 * Fades a sprite overlay in front of a camera between clear and 0.9 alpha, then runs queued
 * callbacks. OpenEye and CloseEye only set a start alpha and a direction; the stepping happens in
 * OnRenderImage each rendered frame, on unscaled time, so it continues while the game's time scale
 * is zero. GetEyeType reports run while moving, close at 0.9 and open at 0. Callbacks added with
 * AddEvent fire once, at the end of the next fade, and are then dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DA_GLEye : MonoBehaviour
{
    /// <summary>
    /// Last instance whose Start ran; DA_CameraManager reads its state as the global fade state.
    /// </summary>
    public static DA_GLEye ins;
    readonly float closeColorA = 0.9f;
    readonly List<System.Action> eye = new List<System.Action>();
    readonly float openColorA;
    bool blackUpdate;
    float colorA;
    Material curMat;
    [HideInInspector]
    public bool IsStartOpenEye = false;
    /// <summary>
    /// Alpha change per second: its size is 1/time, and its sign is the direction, with positive
    /// darkening.
    /// </summary>
    float off;
    Shader sd;
    Texture tex;
    float time;

    public float UpdateTime
    {
        get { return time; }
        set
        {
            // Ignored mid-fade, and keeps the current direction. For example, a value of 2 gives
            // off ±0.5, so a full 0 to 0.9 fade takes 1.8 seconds. While off is still 0, the
            // result is negative.
            if (GetEyeType != EyeType.run)
            {
                time = value;
                off = off > 0 ? 1f / time : 1f / time * -1;
            }
        }
    }

    EyeType lz;
    public EyeType GetEyeType
    {
        get { return lz; }
        private set { lz = value; }
    }
    Color ScreenColor;
    Material scrrenMat;
    Material ScrrenMat
    {
        get
        {
            if (scrrenMat == null)
                scrrenMat = Resources.Load<Material>("Mat_ImageMaterial");
            return scrrenMat;
        }

        set
        {
            scrrenMat = value;
        }
    }
    Shader shader
    {
        get
        {
            if (sd == null)
            {
                sd = Shader.Find("MyShader/Image");
            }
            return sd;
        }
    }
    Material material
    {
        get
        {
            if (curMat == null)
            {
                curMat = new Material(shader);
                curMat.hideFlags = HideFlags.HideAndDontSave;
            }
            return curMat;
        }
    }
    SpriteRenderer sr;
    Color imageColor;
    Color aImageColor;
    static Sprite s1;
    static Sprite s2;
    void Start()
    {
        ins = this;
        // An unset duration defaults to one second, which is 0.9 seconds per full fade.
        if (time == 0)
        {
            time = 1;
            off = 1f / time;
        }
        tex = Resources.Load<Texture>("Texture/ImageTex");
        GetEyeType = EyeType.close;
        if (IsStartOpenEye)
        {
            OpenEye();
        }
    }

    void EventUpdateEye()
    {
        Action[] actions;
        // Snapshot and clear first, so callbacks that queue new ones land on the next fade rather
        // than in this loop.
        actions = eye.ToArray();
        eye.Clear();
        for (int i = 0; i < actions.Length; i++)
        {
            if (actions[i] == null)
                continue;
            actions[i].Invoke();
        }
        actions = null;
    }

    public void OpenEye()
    {
        // A request during a fade is dropped; callbacks already queued still fire when that fade
        // ends.
        if (blackUpdate)
            return;
        GetEyeType = EyeType.run;
        colorA = closeColorA;
        off = -Mathf.Abs(off);
        blackUpdate = true;
    }
    public void CloseEye()
    {
        if (blackUpdate)
            return;
        GetEyeType = EyeType.run;
        colorA = openColorA;
        off = Mathf.Abs(off);
        blackUpdate = true;
    }
    public void AlterEye()
    {
        // Resumes stepping from the current alpha in the current direction, without resetting
        // either.
        if (!blackUpdate)
        {
            blackUpdate = true;
        }
    }

    public void AddEvent(System.Action ee)
    {
        eye.Add(ee);
    }
    public void RemoveEvent(System.Action ee)
    {
        if (eye.Contains(ee))
            eye.Remove(ee);
    }
    public void RemoveAll()
    {
        eye.Clear();
    }

    private SpriteRenderer GetSr()
    {
        if (sr == null)
        {
            // Spawned as a child of this camera, but posed at the parent's position and rotation.
            GameObject go = Resources.Load<GameObject>("BlankPatternScreen");
            go = Instantiate(go, transform);
            go.transform.position = transform.parent.position;
            go.transform.rotation = transform.parent.rotation;
            sr = go.GetComponentInChildren<SpriteRenderer>();
        }
        return sr;
    }

    Sprite GetS1()
    {
        if (s1 == null)
        {
            s1 = Resources.Load<Sprite>("Texture/ImageTex");
        }
        return s1;
    }

    Sprite GetS2()
    {
        if (s2 == null)
        {
            s2 = Resources.Load<Sprite>("Texture/gg");
        }
        return s2;
    }

    void OnRenderImage(RenderTexture source, RenderTexture dest)
    {
        if (blackUpdate)
        {
            GetEyeType = EyeType.run;
            colorA += off * Time.unscaledDeltaTime;
            // Past either bound: stop, flip direction, clamp, then set the end state and fire
            // callbacks.
            if (colorA > 0.9f || colorA < 0)
            {
                blackUpdate = false;
                off = -off;
                colorA = colorA > 0.9f ? 0.9f : 0;
                if (colorA != 0)
                {
                    GetEyeType = EyeType.close;
                    EventUpdateEye();
                }
                else
                {
                    ImageGameObjectUpdate(source, dest, colorA);
                    GetEyeType = EyeType.open;
                    EventUpdateEye();
                }
            }
        }
        // Drawing runs every frame, fading or not, so the overlay keeps its last alpha.
        ImageGameObjectUpdate(source, dest, colorA);
    }

    /// <summary>
    /// Here off is the alpha, not the rate field. The camera image passes through unchanged;
    /// darkening comes only from the sprite's color.
    /// </summary>
    void ImageGameObjectUpdate(RenderTexture source, RenderTexture dest, float off)
    {
        Graphics.Blit(source, dest);
        if(GetSr() != null)
        {
            // The sprite is swapped only when it currently holds the other one.
            if (DeviceAdaption.DA_GL.showPicWithBlankScreen)
            {
                if (GetSr().sprite == GetS2())
                {
                    GetSr().sprite = GetS1();
                }
            }
            else
            {
                if(GetSr().sprite == GetS1())
                {
                    GetSr().sprite = GetS2();
                }
            }
            // At full dark with the picture option on, the whole stored color replaces the
            // alpha-only update.
            if (off >= 0.9f && DeviceAdaption.DA_GL.showPicWithBlankScreen)
            {
                imageColor = aImageColor;
            }
            else
            {
                imageColor.a = off;
            }
        }
        if (GetSr().color.a != imageColor.a)
        {
            GetSr().color = imageColor;
        }
    }

    public void OnDisable()
    {
        // The lazily made material is HideAndDontSave, so Unity won't free it on its own.
        if (curMat != null)
        {
            DestroyImmediate(curMat);
        }
    }
}
