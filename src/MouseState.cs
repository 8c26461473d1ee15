/// <summary>
/// Lab3D.mouseState 的取值：0 鼠标未按下，1 左键按下（拖动、拾取、连接物体）。
/// </summary>
public static class MouseState
{
    /// <summary>
    /// Every name is 0 or 1, so a switch can use only one name per value.
    /// </summary>
    public const int Normal = 0;
    public const int UP = 0;
    public const int E_MOUSENONE = 0;
    public const int DOWN = 1;
    public const int IsDown = 1;
    public const int E_MOUSEDOWN = 1;
    public const int Pick = 1;
    public const int MouseMove = 1;
    public const int LinkToing = 1;
}
