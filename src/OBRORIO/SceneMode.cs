namespace OBRORIO
{
    /// <summary>
    /// 场景状态模式. Sent as an int (Sync_SceneMode) and cast from OBRORIO_ReSceneMode.ResetSceneMode,
    /// so the values stay 0, 1, 2 in this order.
    /// </summary>
    public enum SceneMode
    {
        Freedom = 0,
        Guidance = 1,
        Click = 2,
    }
}
