/// <summary>
/// 实验 garvetec_zenvano_018 试管与药瓶里的药品名（chemContainer.AddYP）：水、锰酸钾溶液、酚酞溶液。
/// </summary>
public static class _YaoPin
{
    public const string shui = "H2O";
    public const string zenvanoMengSuanJiaReRongYe = "锰酸钾溶液";
    public const string fenTaiReRongYe = "酚酞溶液";
}
