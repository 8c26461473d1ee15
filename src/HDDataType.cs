/// <summary>
/// 塞子（garvetec_chu_SaiZi）的连接类型。
/// </summary>
public static class HDDataType
{
    // 塞子中心孔（gmeCenter）的被连接类型
    public const string GLinkA = "GLinkA";
    // 塞子连到碰撞盒 TCBoxA 的类型（UpdateTransFormForLink 中此类连接只跟随对方的 z）
    public const string GLinkB = "Input";
}
