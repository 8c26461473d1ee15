/// <summary>
/// Lab3D.mouseState 的取值
/// </summary>
public enum EMouseState
{
    kMouseDown = 1
}
