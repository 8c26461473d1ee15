/// <summary>
/// 广口瓶（_GuangKouPing_S）烧杯型的物体类型。
/// </summary>
public static class HelVS_MaiChong
{
    public const string LAB_TPYE_BEAKER = "Beaker";
}
