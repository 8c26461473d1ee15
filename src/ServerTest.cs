/*
 * Subclasses the server SDK base and mirrors the client test: most callbacks log their name, and
 * the login and offline callbacks log the client's name from the info object. Opening the blank
 * screen builds a one-entry data object and hands it to SendClients with OnSend_Call as the
 * callback, which logs whatever data it gets. OnSync writes a fixed test string into the ref data
 * object, while OnSync_Call and OnReceiveData have empty bodies.
 */
using OBRORIO;
using OBRORIO.NetWork;
using UnityEngine;

public class ServerTest : OBRORIO_SDKServer
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnOpen_BlankScreen()
    {
        OBRORIO_Data _sendData = new OBRORIO_Data();
        _sendData.SetString("ServerKey","ServerValue");
        // OnSend_Call is passed as a method group and is not invoked here, so whether it runs
        // before the log line below depends on SendClients.
        SendClients(_sendData, OnSend_Call);
        Debug.Log("OnOpen_BlankScreen");
    }

    private void OnSend_Call(OBRORIO_Data _data)
    {
        Debug.Log(_data.GetData());
    }

    protected override void OnClose_BlankScreen()
    {
        Debug.Log("OnClose_BlankScreen");
    }

    protected override void OnOpen_Screenshot()
    {
        Debug.Log("OnOpen_Screenshot");
    }

    protected override void OnClose_Screenshot()
    {
        Debug.Log("OnClose_Screenshot");
    }

    protected override void OnMonitorEnter()
    {
        Debug.Log("OnMonitorEnter");
    }

    protected override void OnMonitorUpdate(OBRORIO_Data _getData)
    {
        // Null data is skipped without logging, and because there are no braces the if controls
        // only the Debug.Log on the next line.
        if(_getData != null)
        Debug.Log("OnMonitorUpdate" + _getData.GetData());
    }

    protected override void OnMonitorExit()
    {
        Debug.Log("OnMonitorExit");
    }

    protected override void OnLogin(OBRORIO_ClientInfo _info)
    {
        // The client name comes from the OBRORIO_ClientInfo the SDK passes in.
        Debug.Log(_info.ClientName + " Login");
    }

    protected override void OnOffLine(OBRORIO_ClientInfo _info)
    {
        Debug.Log(_info.ClientName + " OffLine");
    }

    protected override void OnSync(ref OBRORIO_Data _setData)
    {
        // Any values already in _setData stay, because this override only adds or overwrites the
        // "SyncTest" key.
        _setData.SetString("SyncTest", "TestMessage");
    }
    protected override void OnSync_Call(OBRORIO_Data _data)
    {

    }
    protected override void OnReceiveData(OBRORIO_Data _getData, ref OBRORIO_Data _setData)
    {
    }
    protected override void OnChangeSceneMode(SceneMode _newSceneMode)
    {
        Debug.Log("OnChangeSceneMode" + _newSceneMode);
    }
    protected override void OnLoadScene(string _loadTargetSceneName)
    {
        Debug.Log("OnLoadScene");
    }
}
