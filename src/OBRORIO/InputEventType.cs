namespace OBRORIO
{
    /// <summary>
    /// 输入事件类型. A bit set: OBRORIO_C_Input ORs clicks together and sends the bits as an int
    /// (NW_Input), and OBRORIO_S_Input tests them with &amp;.
    /// </summary>
    [System.Flags]
    public enum InputEventType
    {
        OnClick = 1 << 0,
        OnDown = 1 << 1,
        OnDownStay = 1 << 2,
        OnUp = 1 << 3,
        OnCancel = 1 << 4,
        OnCancelDown = 1 << 5,
        OnCancelUp = 1 << 6,
        OnMoveUp = 1 << 7,
        OnMoveDown = 1 << 8,
        OnMoveLeft = 1 << 9,
        OnMoveRight = 1 << 10,
        OnMoveUpOnce = 1 << 11,
        OnMoveDownOnce = 1 << 12,
        OnMoveLeftOnce = 1 << 13,
        OnMoveRightOnce = 1 << 14,
        /// <summary>点击: the Chinese name of OnClick.</summary>
        点击 = OnClick,
    }
}
