/// <summary>
/// 胶头滴管（_JiaoTouDiGuan_S）用到的名称、限制类型与连接方式。
/// </summary>
public static class GlobalDefineChem
{
    // 滴管对象名前缀（Awake 中改名为 "JiaoTouDiGuan_" + 序号），也作对象类型与连接名
    public const string LabJiaoTouDiGuanName = "JiaoTouDiGuan_";
    // 试管名前缀（7 个字符）
    public const string LabRongQiName = "ShiGuan";
    // 连接类型：放在烧杯口上滴加（7 个字符，与射线命中对象名前 7 个字符比较）、放在滴管架上展示
    public const string labLinkType_Motion = "ShaoBei";
    public const string labLinkType_Display = "DiGuanJia";

    // LabObject 的限制类型：1 固定为最小值，2 限制在范围内
    public const int GlobalLimit_Line = 1;
    public const int GlobalLimit_Ranger = 2;
    // 连接后位置的限制：0 不限制，2 限制在 rangeMin..rangeMax 内
    public const int revType_NoConstraint = 0;
    public const int revType_Positive = 2;

    // 提示与菜单文字 [语言, 序号]：0 中文，1 英文
    public static string[,] labTishiString = new string[,]
    {
        { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "吸取液体", "", "", "", "滴加液体" },
        { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "Draw liquid", "", "", "", "Add drops" }
    };
}
