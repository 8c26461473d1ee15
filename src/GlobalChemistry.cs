/// <summary>
/// 化学实验的全局设置：language 为 GlobalDefineChem.labTishiString 的语言下标（0 中文，1 英文）。
/// </summary>
public static class GlobalChemistry
{
    public static int language = 0;
}
