/// <summary>
/// 主窗体的资源路径
/// </summary>
public static class FrmMain
{
    // 器材箱切换面板的资源路径前缀
    public const string strQJXResDKQH_ResPath = "";
}
