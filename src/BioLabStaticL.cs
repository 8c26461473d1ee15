/// <summary>
/// 实验 garvetec_zenvano_047 的标题拼音（Lab3D.titleNamePY）。
/// </summary>
public static class BioLabStaticL
{
    public const string Game_Name = "garvetec_zenvano_047";
}
