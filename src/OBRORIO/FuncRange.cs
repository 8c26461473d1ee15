namespace OBRORIO
{
    /// <summary>
    /// 功能范围 checked by OBRORIO_OXManager.CheckPower: monitor updates (student to teacher) or sync
    /// (teacher to students).
    /// </summary>
    public enum FuncRange
    {
        OnMonitor,
        OnSync,
    }
}
