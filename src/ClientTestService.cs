/*
 * Client SDK subclass that only logs the data passed to OnLoginSync; its other methods are empty.
 */
using OBRORIO;
using OBRORIO.NetWork;
using UnityEngine;

public class ClientTestService : OBRORIO_SDKClient
{
    private void Start()
    {

    }

    private void Update()
    {

    }

    void SendCall(OBRORIO_Data _data)
    {

    }

    protected override void OnLoginSync(OBRORIO_Data _data)
    {
        Debug.Log(_data.GetData());
    }
}
