/*
 * Registers this service by name on Start and answers every OBRORIO_access call with a new data
 * object holding one fixed entry.
 */
using OBRORIO;
using OBRORIO.NetWork;
using UnityEngine;

public class ServerTestService : OBRORIO_Service
{
    void Start()
    {
        OBRORIO_Register("ServerTestService", this);
    }

    protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
    {
        OBRORIO_Data _sendData = new OBRORIO_Data();
        _sendData.SetString("access","from service");
        return _sendData;
    }
}
