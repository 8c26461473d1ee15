namespace OBRORIO.NetWork
{
    /// <summary>
    /// Handler that gets the received data and fills the reply by ref (OnReceiveData, OnSyncData).
    /// </summary>
    public delegate void OBRORIO_Action(OBRORIO_Data _getData, ref OBRORIO_Data _setData);

    /// <summary>
    /// Handler that fills outgoing data by ref (OnLoginSync, OnUpdate_Monitor).
    /// </summary>
    public delegate void OBRORIO_Action_Set(ref OBRORIO_Data _setData);
}
