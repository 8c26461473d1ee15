/*
 * Builds the runtime VR rig around the scene object tagged with OBRORIO_ID.Tag_OBRORIO in a fixed
 * sequence. Init queues the caller's callback and, unless a run is already in progress, calls
 * BeforeInit, which caches the tagged object and then triggers DA_CameraManager.Initiate. When the
 * camera manager finishes, its callback runs AfterInit, which registers the blank-screen check and
 * hands off to AfterDInit. AfterDInit builds a canvas under the current camera and wraps the DAIEL
 * child in the input object. Static fields carry the tagged root, the in-progress flag and the
 * pending callbacks between these steps.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DeviceAdaption;
using OBRORIO;
using OBRORIO.UI;
using UnityEngine;
using UnityEngine.UI;

public class OBRORIO_Init
{
    private static List<GameObject> Items;

    /// <summary>
    /// Tagged root cached by BeforeInit and searched later by CreateOBRORIOCol.
    /// </summary>
    private static GameObject OBRORIO;

    /// <summary>
    /// True from the start of Init until AfterDInit finishes; while it is set, further Init calls
    /// only add their callback.
    /// </summary>
    private static bool IsRunInit;

    /// <summary>
    /// Multicast callbacks collected from every Init call of the current run; cleared after they
    /// are invoked.
    /// </summary>
    private static Action OnEnd;


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Init(Action _end)
    {
        // The callback is added before the guard, so a call made during a run is still notified
        // when that run ends.
        OnEnd += _end;
        if (IsRunInit)
        {
            return;
        }

        IsRunInit = true;
        // OnEnd is read inside the camera callback rather than captured here, so callbacks added
        // after this point but before the camera finishes are included.
        var afterInit = new Action(() => { DA_CameraManager.Initiate(GameObject.FindWithTag(OBRORIO_ID.Tag_OBRORIO).gameObject,
                        () =>
                        {
                            Debug.Log("没有任务线程:Init_");
                            AfterInit(OBRORIO_Init.OnEnd);
                        }); });
        BeforeInit(afterInit);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected static void BeforeInit(Action _ation)
    {
        // Requires an object with the OBRORIO tag that has at least one child which itself has a
        // child; otherwise GetChild throws.
        OBRORIO = GameObject.FindGameObjectWithTag(OBRORIO_ID.Tag_OBRORIO);
        var o = OBRORIO.transform.GetChild(0).GetChild(0).gameObject;
        if (OBRORIO.transform.GetChild(0).gameObject == null)
        {
            var o1 = new GameObject("DAIElEventSystem");
            o1.transform.position = o.transform.position;
            o1.transform.SetParent(OBRORIO.transform);
            o1.transform.SetAsFirstSibling();
            o.transform.SetParent(o1.transform);
        }

        // _ation may be null, in which case BeforeInit only caches the root.
        if (_ation != null)
        {
            _ation();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected static void AfterInit(Action _ation)
    {
        // The registered check reports a blank screen only for the Client user type, using the
        // client's IsBlankScreen flag; player mode, server and any other type report false.
        DA_GL.AddBlankscreenFunc(() =>
        {
            switch (OBRORIO_Utility.L_UseType)
            {
                case OBRORIO_Utility.UserType.Client:
                {
                    return OBRORIO_Client.ClientInfo.IsBlankScreen;
                }
                case OBRORIO_Utility.UserType.PlayerMode:
                {
                    return false;
                }
                case OBRORIO_Utility.UserType.Server:
                {
                    return false;
                }
                default:
                {
                    return false;
                }
            }
        });
        AfterDInit(_ation);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AfterDInit(object _ation)
    {
        // Both builders run before the callbacks, so listeners find the canvas and OBRORIO_Col
        // already in place.
        CreateDefaultCameraItem();
        CreateOBRORIOCol();
        // The flag is cleared before the callbacks run, so a later Init starts a new full
        // sequence.
        IsRunInit = false;
        if (_ation != null)
        {
            ((Action)_ation).Invoke();
        }

        // Clearing OnEnd means each collected callback fires once per completed run.
        OnEnd = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CreateDefaultCameraItem()
    {
        // The canvas is parented to the current camera so its overlays move with the view, and
        // worldCamera is taken from that same camera.
        Canvas canvas = null;
        {
            GameObject item = new GameObject("OBRORIO_Canvas");
            canvas = item.AddComponent<Canvas>();
            item.AddComponent<CanvasScaler>();
            canvas.sortingOrder = 99;
            item.transform.SetParent(DA_CameraManager.currentCamera.transform, false);
            item.transform.SetAsFirstSibling();
            canvas.worldCamera = DA_CameraManager.currentCamera.GetComponent<Camera>();
            var back = canvas.GetComponent<RectTransform>();
            // Local offset of 5 units along z from the camera, with a 15 by 15 rect whose anchors
            // sit at the lower-left corner.
            back.anchoredPosition3D = new Vector3(0, 0, 5);
            back.sizeDelta = new Vector2(15f, 15f);
            back.anchorMin = Vector2.zero;
            back.anchorMax = Vector2.zero;
        }
        // The focus reticle is created only when the manager setting allows it, so OBRORIO_Manager
        // must exist in the scene by this point.
        if (OBRORIO_Manager.AutoCreate_VRVisualfocus)
        {
            GameObject item = OBRORIO_Kit.Load_Gameobject(OBRORIO_Path.R_VRVisualfocus);
            item.name = "DeviceAdaption_VRVisualfocus";
            item.transform.SetParent(canvas.transform, false);
            item.AddComponent<OBRORIO_VRVisualfocus>();
        }

        {
            var req = new GameObject("OBRORIO_Blink");
            ((req.AddComponent<OBRORIO_Blink>()).ChangeImage).material = OBRORIO_Kit.Load_Material(OBRORIO_Path.R_Eye);
            req.transform.SetParent(canvas.transform, false);
            // Sets the blink overlay's local z to the camera's near clip plane plus 0.1; for
            // example, a near plane of 0.3 gives 0.4.
            req.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0,
                canvas.worldCamera.nearClipPlane + 0.1f);
        }
        {
            // The screenshot title prefab gets the screenshot behaviour and, like the other
            // overlays, is parented without keeping its world position.
            GameObject item = OBRORIO_Kit.Load_Gameobject(OBRORIO_Path.R_ScreenshotTitle);
            item.name = "OBRORIO_Screenshot";
            item.AddComponent<OBRORIO_UIScreenshot>();
            item.transform.SetParent(canvas.transform, false);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void CreateOBRORIOCol()
    {
        GameObject prefab = null;
        {
            prefab = OBRORIO_Kit.FindChild(OBRORIO, "DAIEL");
            // Without a DAIEL descendant nothing is created and the tagged root is left unchanged.
            if (prefab == null)
            {
                return;
            }

            var item = new GameObject("OBRORIO_Col");
            // The new OBRORIO_Col object takes DAIEL's place in the hierarchy and then wraps it.
            item.transform.SetParent(prefab.transform.parent);
            prefab.transform.SetParent(item.transform);
            // The wrapper, not DAIEL itself, carries the rotation simulation, ray, input and
            // collider behaviours.
            item.AddComponent<OBRORIO_VRRotationSimulate>();
            item.AddComponent<OBRORIO_Ray>();
            item.AddComponent<OBRORIO_VRInput>();
            item.AddComponent<OBRORIO_Col>();
            prefab.GetComponent<OBRORIO_VRInputModule>();
        }
    }
}
