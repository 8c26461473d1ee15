/// <summary>
/// 广口瓶盖（_GuangKouPinGai_S）的物体类型与连接名。
/// </summary>
public static class ObjCBChinese
{
    // 物体类型，也作瓶口连接名与碰撞盒连接名
    public const string tq_StrParam = "GuangKouPinGai";
}
