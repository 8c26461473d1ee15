/// <summary>
/// Lab3D.mouseState 的取值：1 为鼠标左键按下（拖动物体）。
/// </summary>
public static class MouseStateT
{
    public const int MOUSE_DOWN = 1;
}
