namespace OBRORIO
{
    /// <summary>
    /// 交互模式 of an OBRORIO_OX: a flag set tested with &amp; by OBRORIO_OXData.CheckSyncMode.
    /// </summary>
    [System.Flags]
    public enum SyncType
    {
        Transform = 1 << 0,
    }
}
