/// <summary>
/// 实验对象的显示名（LabObject.showName）前缀：实验 garvetec_zenvano_035 的水槽。
/// </summary>
public static class LabEnglish
{
    public const string labObj = "ShuiCao";
}
