using OBRORIO;
using UnityEngine;

/// <summary>
/// Example server that nests one data object inside another when syncing.
/// </summary>
public class ServerTest2 : OBRORIO_SDKServer
{
    void Start()
    {

    }

    void Update()
    {

    }

    protected override void OnSync(ref OBRORIO_Data _setData)
    {
        OBRORIO_Data _tempData = new OBRORIO_Data();
        _tempData.SetBool("Data", true);
        // A whole OBRORIO_Data is stored under the "Data" key, next to plain string values.
        _setData.SetData("Data", _tempData);
        _setData.SetString("SyncTest", "TestMessage");
    }
    protected override void OnSync_Call(OBRORIO_Data _data)
    {

    }
    protected override void OnLoginSync(ref OBRORIO_Data _data)
    {
        // This value is written into the data that clients read in OnLoginSync.
        _data.SetString("Login", "Hello! Client");
    }
}
