/*
 * Subclasses the client SDK base and reacts to its callbacks, mostly by writing each callback's
 * name to the Unity console. Awake and OnDestroy only forward to the base class. Three callbacks
 * also write a string into the data object passed by ref: OnMonitorUpdate under "Key", and both
 * OnSync and OnReceiveData under "Sync".
 */
using OBRORIO;
using UnityEngine;
using UnityEngine.UI;

public class ClientTest : OBRORIO_SDKClient
{
    protected override void Awake()
    {
        // Keeping this base call matters, because this override replaces the base Awake and would
        // otherwise skip whatever setup it does.
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    protected override void OnOpen_BlankScreen()
    {
        Debug.Log("OnOpen_BlankScreen");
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

    protected override void OnMonitorUpdate(ref OBRORIO_Data _setData)
    {
        _setData.SetString("Key", "Monitor");
        Debug.Log("OnMonitorUpdate");
    }

    protected override void OnMonitorExit()
    {
        Debug.Log("OnMonitorExit");
    }

    protected override void OnLogin()
    {
        Debug.Log("OnLogin");
    }

    protected override void OnOffLine()
    {
        Debug.Log("OnOffLine");
    }

    protected override void OnSync(OBRORIO_Data _getData, ref OBRORIO_Data _setData)
    {
        // The label and the data text are joined with no separator, so the log reads OnSync
        // followed directly by the payload.
        Debug.Log("OnSync" + _getData.GetData());
        _setData.SetString("Sync", "Hello! Client");
    }
    protected override void OnChangeSceneMode(SceneMode _newSceneMode)
    {
        Debug.Log("OnChangeSceneMode" + _newSceneMode);
    }
    protected override void OnReceiveData(OBRORIO_Data _getData, ref OBRORIO_Data _setData)
    {
        Debug.Log(_getData.GetData());
        _setData.SetString("Sync", "Hello! C# Client!");
    }
    protected override void OnLoadScene(string _loadTargetSceneName)
    {
        Debug.Log("OnLoadScene");
    }

}
