/// <summary>
/// 玻璃棒（_BoLiBang_S）用到的场景名与提示框挂接对象名。
/// </summary>
public static class Common
{
    // 提示框挂接的画布对象名
    public const string CST_SetPosName = "CanvasMain";
    // 限制玻璃棒串用容器的场景名
    public const string CST_HuiShouSiDight = "HuiShouSiDight";
}
