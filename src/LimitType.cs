/// <summary>
/// LabObject 的位置、角度、速度限制类型（见 Lab3D.FixPosition）：不限制、固定为最小值、限制在范围内。
/// </summary>
public enum LimitType
{
    Undefine = 0,
    NoVari = 1,
    Vari = 2
}
