/*
 * Base component that forwards Unity lifecycle messages to inspector-assigned UnityEvents, each
 * one only when its bit is set in MonoEventType. The flags let one mask choose any combination:
 * for example, OnStart | OnUpdate is 2 + 32 = 34, so only Start and Update raise their events. The
 * lifecycle methods are virtual, so a subclass that overrides one without calling the base version
 * stops that event.
 */
using System.Runtime.CompilerServices;
using OBRORIO;
using UnityEngine;
using UnityEngine.Events;

[AddComponentMenu("OBRORIO/Base/OBRORIO_MonoBehaviour")]
public class OBRORIO_MonoBehaviour : OBRORIO_OBRORIO
{
    /// <summary>
    /// Bit mask of EventType values; 0 disables all forwarding.
    /// </summary>
    [HideInInspector] public EventType MonoEventType;

    [HideInInspector] public UnityEvent On_Awake;

    [HideInInspector] public UnityEvent On_Start;

    [HideInInspector] public UnityEvent On_Enable;

    [HideInInspector] public UnityEvent On_Disable;

    [HideInInspector] public UnityEvent On_LevelWasLoaded;

    [HideInInspector] public UnityEvent On_Update;

    [HideInInspector] public UnityEvent On_Destroy;

    private bool IsDestroyAction;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Awake()
    {
        if ((MonoEventType & EventType.OnAwake) != 0)
        {
            On_Awake.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Start()
    {
        if ((MonoEventType & EventType.OnStart) != 0)
        {
            On_Start.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnEnable()
    {
        if ((MonoEventType & EventType.OnEnable) != 0)
        {
            On_Enable.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnDisable()
    {
        if ((MonoEventType & EventType.OnDisable) != 0)
        {
            On_Disable.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnLevelWasLoaded(int level)
    {
        if ((MonoEventType & EventType.OnLevelWasLoaded) != 0)
        {
            On_LevelWasLoaded.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Update()
    {
        if ((MonoEventType & EventType.OnUpdate) != 0)
        {
            On_Update.Invoke();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnDestroy()
    {
        if ((MonoEventType & EventType.OnDestroy) != 0)
        {
            On_Destroy.Invoke();
        }
    }
    
    /// <summary>
    /// Each member is a distinct power of two, so values can be combined with bitwise OR and tested
    /// with AND.
    /// </summary>
    [System.Flags]
    public enum EventType
    {
        OnAwake = 1,
        OnStart = 1 << 1,
        OnEnable = 1 << 2,
        OnDisable = 1 << 3,
        OnLevelWasLoaded = 1 << 4,
        OnUpdate = 1 << 5,
        OnDestroy = 1 << 6,
    }
}
