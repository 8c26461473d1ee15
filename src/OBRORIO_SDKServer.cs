/*
 * Server-side SDK base component that subclasses extend by overriding its empty virtual hooks.
 * Awake hooks these methods onto static events of OBRORIO_Server and OBRORIO_CSBase, and OnDestroy
 * removes them through OnDestroyAction, so the static events stop pointing at a destroyed
 * instance. Sync requests arrive through OnSync_Set, which hands only the outgoing data to OnSync.
 * The static members forward straight to OBRORIO_Server to send data to all clients or to one
 * client, optionally with a reply callback, or to trigger a sync.
 */
using System;
using System.Runtime.CompilerServices;
using OBRORIO;
using OBRORIO.NetWork;
using UnityEngine;

/// <summary>
/// 服务端核心类
/// </summary>
public class OBRORIO_SDKServer : OBRORIO.SDK.OBRORIO_SDK
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Awake()
    {
        // Unity's Destroy is deferred to the end of the frame, so on a non-server use type
        // base.Awake and the subscriptions below still run, and OnDestroy later removes them.
        if (OBRORIO_Utility.L_UseType != UseType.Server)
        {
            Destroy(this);
        }

        base.Awake();

        // These are static events, so each subscription keeps this instance referenced until
        // OnDestroyAction removes it.
        OBRORIO_Server.OnClientLogin += OnLogin;
        OBRORIO_Server.OnClientOffLine += OnOffLine;
        OBRORIO_CSBase.OnSyncData += OnSync_Set;
        OBRORIO_Server.OnSync_Call += OnSync_Call;
        OBRORIO_Server.OnUpdate_Monitor += OnMonitorUpdate;
        OBRORIO_Server.OnLoginSync += OnLoginSync;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnDestroy()
    {
        OnDestroyAction();
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroyAction()
    {
        // Also removes blank screen, screenshot, monitor, receive, load scene and scene mode
        // handlers that this class's Awake does not add; removing a handler that was never added
        // leaves a C# event unchanged.
        OBRORIO_CSBase.OnOpen_BlankScreen -= OnOpen_BlankScreen;
        OBRORIO_CSBase.OnClose_BlankScreen -= OnClose_BlankScreen;
        OBRORIO_CSBase.OnOpen_Screenshot -= OnOpen_Screenshot;
        OBRORIO_CSBase.OnClose_Screenshot -= OnClose_Screenshot;
        OBRORIO_CSBase.OnOpen_Monitor -= OnMonitorEnter;
        OBRORIO_CSBase.OnClose_Monitor -= OnMonitorExit;
        OBRORIO_CSBase.OnReceiveData -= OnReceiveData;
        OBRORIO_CSBase.OnLoadScene -= OnLoadScene;
        OBRORIO_CSBase.OnChangeSceneMode -= OnChangeSceneMode;
        OBRORIO_Server.OnClientLogin -= OnLogin;
        OBRORIO_Server.OnClientOffLine -= OnOffLine;
        OBRORIO_CSBase.OnSyncData -= OnSync_Set;
        OBRORIO_Server.OnSync_Call -= OnSync_Call;
        OBRORIO_Server.OnUpdate_Monitor -= OnMonitorUpdate;
        OBRORIO_Server.OnLoginSync -= OnLoginSync;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnSync_Set(OBRORIO_Data _get, ref OBRORIO_Data _set)
    {
        // The incoming _get data is dropped; overrides of OnSync see only the outgoing data and
        // write into it by reference.
        OnSync(ref _set);
    }

    /// <summary>
    /// 同步
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnSync(ref OBRORIO_Data _setData)
    {

    }

    /// <summary>
    /// This hook and OnLogin, OnOffLine and OnMonitorUpdate below are empty here; a subclass
    /// overrides them to react to the matching OBRORIO_Server events.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnSync_Call(OBRORIO_Data _data)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnLogin(OBRORIO_ClientInfo _info)
    {

    }

    /// <summary>
    /// Taking the data by ref lets an override replace the caller's data object itself, not just
    /// change its contents.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnLoginSync(ref OBRORIO_Data _data)
    {


    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnOffLine(OBRORIO_ClientInfo _info)
    {

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnMonitorUpdate(OBRORIO_Data _getData)
    {

    }


    /// <summary>
    /// Live server state held by OBRORIO_Server; it is read fresh on each access.
    /// </summary>
    public static OBRORIO_ServerInfo Info
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return OBRORIO_Server.ServerInfo;
        }
    }


    /// <summary>
    /// These static overloads only forward to OBRORIO_Server. The _call variants also take a callback
    /// that receives an OBRORIO_Data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendClients(OBRORIO_Data _data)
    {
        OBRORIO_Server.SendToClients(_data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendClients(string _Protocol, OBRORIO_Data _data)
    {
        OBRORIO_Server.SendToClients(_Protocol, _data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendClients(OBRORIO_Data _data, Action<OBRORIO_Data> _call)
    {
        OBRORIO_Server.SendToClients(_data, _call);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendClients(string _Protocol, OBRORIO_Data _data, Action<OBRORIO_Data> _call)
    {
        OBRORIO_Server.SendToClients(_Protocol, _data, _call);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendToTargetClient(OBRORIO_ClientInfo _info, OBRORIO_Data _data)
    {
        OBRORIO_Server.SendToTargetClient(_info, _data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendToTargetClient(OBRORIO_ClientInfo _info, OBRORIO_Data _data, Action<OBRORIO_Data> _call)
    {
        OBRORIO_Server.SendToTargetClient(_info, _data, _call);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendToTargetClient(string _Protocol, OBRORIO_ClientInfo _info, OBRORIO_Data _data)
    {
        OBRORIO_Server.SendToTargetClient(_Protocol, _info, _data);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendToTargetClient(string _Protocol, OBRORIO_ClientInfo _info, OBRORIO_Data _data, Action<OBRORIO_Data> _call)
    {
        OBRORIO_Server.SendToTargetClient(_Protocol, _info, _data, _call);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SendSync()
    {
        OBRORIO_Server.SendSync();
    }
}
