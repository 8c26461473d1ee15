namespace OBRORIO
{
    /// <summary>
    /// 滑动方向, as found by OBRORIO_ButtonBase.CheckDirection.
    /// </summary>
    public enum BMDirection
    {
        NONE,
        Up,
        Down,
        Left,
        Right,
    }
}
