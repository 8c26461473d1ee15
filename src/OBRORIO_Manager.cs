/*
 * Holds VR input settings edited in the Unity inspector and exposes them as static properties
 * through a lazily found scene instance. Reads always go straight to that instance, while most
 * setters ignore writes until OnInit has set isInitFinish. The focus distance and scale setters
 * also require AutoCreate_VRVisualfocus. OnInit flips the flag once and then assigns each gated
 * property to itself, routing the serialized values through the now open setters. Awake and
 * OnDestroy keep the static reference in step with the object's lifetime.
 */
using System.Runtime.CompilerServices;
using OBRORIO;
using UnityEngine;
using UnityEngine.Events;

public class OBRORIO_Manager : OBRORIO_OBRORIO
{
    /// <summary>
    /// Cached scene instance, set by Awake or by the first Ins lookup and cleared on destroy.
    /// </summary>
    private static OBRORIO_Manager ins;

    /// <summary>
    /// Set once by OnInit and never reset in this class; it gates every setter except
    /// AutoCreate_VRVisualfocus.
    /// </summary>
    private bool isInitFinish;
    [SerializeField] private bool auto_VRVisualfocus;
    [SerializeField] private float vrVisualfocusDistance;
    [SerializeField] private float vrVisualfocusScale;
    [SerializeField] private float SimulateSpeed;
    [SerializeField] private bool onSelectUIUnActive;
    [SerializeField] private bool interactable_Simulate;
    [SerializeField] private bool isShowDebugRay;
    [SerializeField] private LayerMask layerMask;

    public InputEventType evenType = InputEventType.点击;

    [SerializeField] private UnityEvent Input_Up;
    [SerializeField] private UnityEvent Input_Down;
    [SerializeField] private UnityEvent Input_DownStay;
    [SerializeField] private UnityEvent Input_Click;
    [SerializeField] private UnityEvent Input_CancelDown;
    [SerializeField] private UnityEvent Input_Cancel;
    [SerializeField] private UnityEvent Input_CancelOnceUp;
    [SerializeField] private UnityEvent Input_MoveUp;
    [SerializeField] private UnityEvent Input_MoveDown;
    [SerializeField] private UnityEvent Input_MoveLeft;
    [SerializeField] private UnityEvent Input_MoveRight;
    [SerializeField] private UnityEvent Input_MoveUpOnce;
    [SerializeField] private UnityEvent Input_MoveDownOnce;
    [SerializeField] private UnityEvent Input_MoveLeftOnce;
    [SerializeField] private UnityEvent Input_MoveRightOnce;

    private OBRORIO_Effect effect;


    private static OBRORIO_Manager Ins
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // Unity's object bool check is false both for null and for a destroyed object, so a
            // destroyed instance triggers a fresh FindObjectOfType search. With no manager in the
            // scene this returns null, and any property access then throws NullReferenceException.
            if (!ins)
                ins = FindObjectOfType<OBRORIO_Manager>();
            return ins;
        }
    }

    public static bool IsInitFinish
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.isInitFinish; }
    }

    public static bool AutoCreate_VRVisualfocus
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.auto_VRVisualfocus; }
        // Unlike the other setters, this one has no init gate, so it can change before OnInit.
        [MethodImpl(MethodImplOptions.NoInlining)]
        set { Ins.auto_VRVisualfocus = value; }
    }

    public static float VRVisualfocusDistance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.vrVisualfocusDistance; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Before OnInit the write is dropped silently and the inspector value stays in effect.
            if (!IsInitFinish)
            {
                return;
            }

            // With auto-creation off the focus reticle is not built by OBRORIO_Init, and the
            // distance is left untouched.
            if (!AutoCreate_VRVisualfocus)
            {
                return;
            }

            Ins.vrVisualfocusDistance = value;
        }
    }

    public static float VRVisualfocusScale
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.vrVisualfocusScale; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            if (!IsInitFinish)
            {
                return;
            }

            if (!AutoCreate_VRVisualfocus)
            {
                return;
            }

            Ins.vrVisualfocusScale = value;
        }
    }

    public static float VRSimulateSpeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.SimulateSpeed; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            if (!IsInitFinish)
            {
                return;
            }

            Ins.SimulateSpeed = value;
        }
    }
    
    public static bool OnSelectUIUnActive
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.onSelectUIUnActive; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            if (!IsInitFinish)
            {
                return;
            }

            Ins.onSelectUIUnActive = value;
        }
    }
    
    public static bool Interactable_Simulate
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.interactable_Simulate; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            if (!IsInitFinish)
            {
                return;
            }

            Ins.interactable_Simulate = value;
        }
    }

    public static bool IsShowDebugRay
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.isShowDebugRay; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            if (!IsInitFinish)
            {
                return;
            }

            Ins.isShowDebugRay = value;
        }
    }

    public static LayerMask RayMask
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return Ins.layerMask; }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            if (!IsInitFinish)
            {
                return;
            }

            Ins.layerMask = value;
        }
    }

    public static OBRORIO_VRInput VRInput
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return null; }
    }

    public static OBRORIO_Effect Effect
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            // The effect object is created on first access and then shared by all callers for this
            // manager instance; a replacement manager starts without one.
            if (Ins.effect == null)
            {
                Ins.effect = new OBRORIO_Effect();
                return Ins.effect;
            }

            return Ins.effect;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // The first instance to awaken is kept; a second manager's Awake leaves the existing
        // reference in place.
        if (!ins)
            ins = this;
        L_VRMain = L_VRMain;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnInit()
    {
        // Returns early on repeated calls, so the self-assignments run only once per manager
        // instance.
        if (IsInitFinish)
        {
            return;
        }

        // The flag is set before the self-assignments because each setter checks it; in the
        // reverse order every write would be dropped.
        Ins.isInitFinish = true;
        RayMask = RayMask;
        IsShowDebugRay = IsShowDebugRay;
        Interactable_Simulate = Interactable_Simulate;
        OnSelectUIUnActive = OnSelectUIUnActive;
        VRSimulateSpeed = VRSimulateSpeed;
        // Scale and distance still depend on AutoCreate_VRVisualfocus, so with it off these two
        // assignments do nothing.
        VRVisualfocusScale = VRVisualfocusScale;
        VRVisualfocusDistance = VRVisualfocusDistance;
    }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnDestroy()
    {
        // Clearing the cache lets the next Ins access search the scene again.
        ins = null;
    }
}
