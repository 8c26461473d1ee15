/// <summary>
/// 程序的运行方式：离线（单机）运行时，实验 garvetec_zenvano_047 的反应与倾倒速度减半。
/// </summary>
public static class AppSystem
{
    public static bool isOffLine;
}
