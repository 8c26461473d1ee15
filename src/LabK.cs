/// <summary>
/// 剪刀（_JianDao_S）的连接类型。
/// </summary>
public static class LabK
{
    // Lab3D.AddTCBoxA 加的碰撞盒连接：只跟随对方的 z
    public const string linkedType1 = "(Strong3)";
}
