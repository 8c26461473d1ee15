/// <summary>
/// 实验 garvetec_chu_070（氢氧化钙的溶解与沉淀）里药品名的写法：前缀 + 药品符号（ChemCommon.all_yp 的 symbol 列）。
/// </summary>
public static class ChemicalConvention
{
    // 药品名前缀：目录里的符号不带前缀
    public const string PreFix = "";

    // 药品符号：水、氢氧化钙、沉淀用的钙
    public const string H2O = "H2O";
    public const string CaOH2 = "Ca(OH)2";
    public const string Ca = "Ca";

    // 由药品符号得到容器里（chemContainer.AddYP_By_g / GetYPIndex）用的药品名
    public static string ShuYuanSuDaMingPMol(string symbol)
    {
        return symbol;
    }
}
