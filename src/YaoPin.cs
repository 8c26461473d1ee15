/// <summary>
/// 实验 garvetec_chu_071（溶液的导电性）六个药瓶里的药品符号（chemContainer.AddYP_By_ml / AddYP）：
/// 溶剂水、乙醇、氯化氢、硫酸、氢氧化钠、氢氧化钙。
/// </summary>
public static class YaoPin
{
    /// <summary>
    /// The solvent water, under the name zy rather than its symbol.
    /// </summary>
    public const string zy = "H2O";
    public const string C2H5OH = "C2H5OH";
    public const string HCl = "HCl";
    public const string H2SO4 = "H2SO4";
    public const string NaOH = "NaOH";
    public const string CaOH2 = "Ca(OH)2";
}
