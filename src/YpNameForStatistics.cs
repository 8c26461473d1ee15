/// <summary>
/// 实验 garvetec_chu_066（浓硫酸的腐蚀性）两个药瓶里的药品名（chemContainer.AddYP_By_ml / AddYP）：水、浓硫酸。
/// </summary>
public static class YpNameForStatistics
{
    public const string h20064 = "H2O";
    public const string i60066 = "H2SO4";
}
