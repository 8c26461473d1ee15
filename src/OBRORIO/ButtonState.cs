namespace OBRORIO
{
    /// <summary>
    /// 按钮状态: one child object of OBRORIO_ButtonBase is shown per state. Normal is the default.
    /// </summary>
    public enum ButtonState
    {
        Normal,
        Down,
        Up,
        Click,
        Disabled,
        Monitor,
    }
}
