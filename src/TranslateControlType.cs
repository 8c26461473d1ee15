/// <summary>
/// Lab3D.TranslateControl.type 的取值：物体被拖动时的约束方式
/// </summary>
public static class TranslateControlType
{
    /// <summary>随鼠标在屏幕平面内平移</summary>
    public const int lineGME = 0;
    /// <summary>在控制平面上移动并限制在 min/max 盒内</summary>
    public const int box = 1;
    /// <summary>沿 lineBegin-lineEnd 所在直线移动</summary>
    public const int line = 2;
    /// <summary>沿 lineBegin-lineEnd 移动，限制在两端点之间</summary>
    public const int plane = 3;
}
