/// <summary>
/// 实验 garvetec_chu_077（土壤对二氧化碳的吸附）里的药品名（nameof 取成员名，用于 chemContainer.AddYP / GetYPIndex）。
/// </summary>
public enum EnumYP
{
    二氧化碳,
    石蕊,
    酚肽,
    酒精,
    盐酸及氢离子,
    氢氧根,
    土壤,
    碳酸钙
}
