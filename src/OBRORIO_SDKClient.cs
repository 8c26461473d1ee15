/*
 * Unity component base for the client side of the OBRORIO network SDK. It connects the SDK's
 * static client events to empty virtual hooks that subclasses override, and its static shortcuts
 * forward client info and SendToServer calls to OBRORIO_Client. Awake attaches the hooks and
 * OnDestroy detaches them, so an instance gets callbacks only while it exists. The sync and
 * monitor hooks take the outgoing data by ref, so an override can fill in what is sent back.
 */
using System;
using UnityEngine;
using OBRORIO;


/// <summary>
/// Subclasses receive client events by overriding the protected virtual hooks below; the base
/// versions do nothing.
/// </summary>
public class OBRORIO_SDKClient : OBRORIO.SDK.OBRORIO_SDK
{
    #region Event
    #region Function Event
    /// <summary>
    /// 初始化调用
    /// </summary>
    protected override void Awake()
    {
        // Unity's Destroy takes effect after the current frame, so on a non-client setup the lines
        // below still run and subscribe, and the later OnDestroy removes those handlers again.
        if (OBRORIO_Utility.L_UseType != OBRORIO_Utility.UserType.Client) { Destroy(this); }
        base.Awake();
        // These events are static, so each handler keeps this instance referenced until
        // OnDestroyAction removes it.
        OBRORIO.OBRORIO_Client.OnClientLogin += OnLogin;
        OBRORIO.NetWork.OBRORIO_CSBase.OnSyncData += OnSync;
        OBRORIO.OBRORIO_Client.OnLoginSync += OnLoginSync;
        OBRORIO.OBRORIO_Client.OnClientOffLine += OnOffLine;
        OBRORIO.OBRORIO_Client.OnUpdate_Monitor += OnMonitorUpdate;
    }


    /// <summary>
    /// 销毁时调用
    /// </summary>
    protected override void OnDestroy() { OnDestroyAction(); }


    /// <summary>
    /// 销毁事件
    /// </summary>
    public void OnDestroyAction()
    {
        // Awake attaches only five of these fourteen handlers; removing a handler that was never
        // attached leaves the event unchanged, so the extra removals have no effect in that case.
        OBRORIO.OBRORIO_Client.OnClientLogin -= OnLogin;
        OBRORIO.NetWork.OBRORIO_CSBase.OnOpen_Screenshot -= OnOpen_Screenshot;
        OBRORIO.NetWork.OBRORIO_CSBase.OnClose_Screenshot -= OnClose_Screenshot;
        OBRORIO.NetWork.OBRORIO_CSBase.OnReceiveData -= OnReceiveData;
        OBRORIO.NetWork.OBRORIO_CSBase.OnSyncData -= OnSync;
        OBRORIO.OBRORIO_Client.OnLoginSync -= OnLoginSync;
        OBRORIO.OBRORIO_Client.OnClientOffLine -= OnOffLine;
        OBRORIO.NetWork.OBRORIO_CSBase.OnLoadScene -= OnLoadScene;
        OBRORIO.NetWork.OBRORIO_CSBase.OnChangeSceneMode -= OnChangeSceneMode;
        OBRORIO.NetWork.OBRORIO_CSBase.OnOpen_BlankScreen -= OnOpen_BlankScreen;
        OBRORIO.NetWork.OBRORIO_CSBase.OnClose_BlankScreen -= OnClose_BlankScreen;
        OBRORIO.NetWork.OBRORIO_CSBase.OnOpen_Monitor -= OnMonitorEnter;
        OBRORIO.NetWork.OBRORIO_CSBase.OnClose_Monitor -= OnMonitorExit;
        OBRORIO.OBRORIO_Client.OnUpdate_Monitor -= OnMonitorUpdate;
    }
    #endregion




    #region Public Function
    /// <summary>
    /// 监控启动发送
    /// </summary>
    /// <param name="_setData"></param>
    protected virtual void OnMonitorUpdate(ref OBRORIO_Data _setData) { }



    /// <summary>
    /// 信息传递
    /// </summary>
    /// <param name="_getData">接收端</param>
    /// <param name="_setData">发送端</param>
    protected virtual void OnSync(OBRORIO_Data _getData, ref OBRORIO_Data _setData) { }


    /// <summary>
    /// 连接登录
    /// </summary>
    protected virtual void OnLogin() { }


    /// <summary>
    /// 登录同步
    /// </summary>
    /// <param name="_data"></param>
    protected virtual void OnLoginSync(OBRORIO_Data _data) { }


    /// <summary>
    /// 离线
    /// </summary>
    protected virtual void OnOffLine() { }
    #endregion




    #region Interface
    /// <summary>
    /// 客户端登录信息
    /// </summary>
    public static OBRORIO.NetWork.OBRORIO_ClientInfo Info { get { return OBRORIO.OBRORIO_Client.ClientInfo; } }


    /// <summary>
    /// 发送消息到服务端
    /// </summary>
    /// <param name="_data">数据</param>
    public static void SendToServer(OBRORIO.OBRORIO_Data _data) { OBRORIO.OBRORIO_Client.SendToServer(_data); }


    /// <summary>
    /// 发送消息到服务端
    /// </summary>
    /// <param name="_data">数据</param>
    public static void SendToServer(OBRORIO.OBRORIO_Data _data, Action<OBRORIO.OBRORIO_Data> _call) { OBRORIO.OBRORIO_Client.SendToServer(_data, _call); }


    /// <summary>
    /// 发送消息到服务端
    /// </summary>
    /// <param name="_data">数据</param>
    public static void SendToServer(string _Protocol, OBRORIO.OBRORIO_Data _data) { OBRORIO.OBRORIO_Client.SendToServer(_Protocol, _data); }


    /// <summary>
    /// 发送消息到服务端
    /// </summary>
    /// <param name="_data">数据</param>
    public static void SendToServer(string _Protocol, OBRORIO.OBRORIO_Data _data, Action<OBRORIO.OBRORIO_Data> _call) { OBRORIO.OBRORIO_Client.SendToServer(_Protocol, _data, _call); }
    #endregion
    #endregion
}
