/*
 * Publishes one camera rig's objects into static fields so other code can reach them, and drives
 * fades and screenshots through them. Initiate runs Init on the given object, then the callback.
 * Init must run before SetBlackScreen or ScreenShot, since they read VRMain and currentCamera.
 * SetBlackScreen fans one fade out to every DA_GLEye under the rig's parent, and ScreenShot
 * captures through the left camera.
 */
using System;
using UnityEngine;

public class DA_CameraManager : MonoBehaviour
{
    public static DA_CameraManager Inl;
    public System.Action ConfirmClick;
    public System.Action SensorFar;
    public System.Action SensorNear;
    public System.Action DoubleClick;
    public System.Action ConfirmDown;
    public System.Action ConfirmUp;
    public System.Action ConfirmStay;
    public System.Action CloseUI;
    public static bool IsShowHandUI = false;

    public GameObject vrmain;
    public Camera leftCamera;
    public Camera rightCamera;
    public static GameObject IES;
    public static GameObject currentCamera;
    public static Camera LCamera;
    public static Camera RCamera;
    public static GameObject VRMain;
    private float time;
    private float invtime;

    public static void Initiate(GameObject obrorio, System.Action action)
    {
        obrorio.GetComponent<DA_CameraManager>().Init();
        action?.Invoke();
    }
    public bool SetBlackScreen(System.Action callback, bool isShow, float duration = 2.0f)
    {
        // Refuses while the last-started eye is mid-fade; that eye's Start must already have run,
        // because ins is set there.
        if (DA_GLEye.ins.GetEyeType == EyeType.run)
            return false;
        if (leftCamera == null)
            return false;
        DA_GLEye[]   gls = VRMain.transform.parent.GetComponentsInChildren<DA_GLEye>();
        DA_GLEye eye;
        // The callback is queued or run once per eye, so with two eyes it fires twice.
        for (int i = 0; i < gls.Length; i++)
        {
            eye = gls[i];
            if (isShow)
            {
                eye.UpdateTime = duration;
                // An eye already at the target state runs the callback at once instead of queuing
                // it.
                if (eye.GetEyeType == EyeType.close) { 
                    callback?.Invoke();
                    continue;
                }
                eye.AddEvent(callback);
                eye.CloseEye();
            }
            else 
            {
                eye.UpdateTime = duration;
                if (eye.GetEyeType == EyeType.open)
                {
                    callback?.Invoke();
                    continue;
                }
                eye.AddEvent(callback);
                eye.OpenEye();
            }
        }
        return true;
    }
    public Texture2D ScreenShot()
    {
        Camera cmr = currentCamera.GetComponent<Camera>();
        Screenshot.ScreenshotThumbnailSave(cmr);
        return Screenshot.ScreenshotImageSave(cmr);
    }

    public void Init()
    {
        IES = this.gameObject;
        VRMain = vrmain;
        currentCamera = leftCamera.gameObject;

        // Only the left camera is checked; if it lacks an eye, both cameras get one.
        if (leftCamera.GetComponent<DA_GLEye>() == null)
        {
            leftCamera.gameObject.AddComponent<DA_GLEye>();
            rightCamera.gameObject.AddComponent<DA_GLEye>();
        }
        LCamera = leftCamera;
        RCamera = rightCamera;
        Inl = this;

        IsShowHandUI = true;
    }
    protected virtual void Update()
    {
    }
}
