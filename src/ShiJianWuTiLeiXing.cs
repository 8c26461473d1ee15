/// <summary>
/// Kinds of scene object a molecule registers as; each value is a key of
/// Lab3D.ShiJianWuTiPiXingZhuCe, which gives the name prefix of that kind.
/// </summary>
public static class ShiJianWuTiLeiXing
{
    public const string DAN_TI = "DAN_TI";
}
