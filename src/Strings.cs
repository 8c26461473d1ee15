/// <summary>
/// 首页使用的字符串：默认实验场景与各分类节点（与分类按钮写入 Garvetec_Chu_Labs.currentNode 的值一致）
/// </summary>
public static class Strings
{
    // 首页底部文字（原文不在源码中）
    public static readonly string chlhome1 = "";
    // 默认实验：实验列表的第一项
    public static readonly string Lab1_chloroplast_1 = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67432);
    // 分类节点：力学、能量、光学、电学、声现象、拓展
    public static readonly string GolgiApparatus = EncryptedStrings.Get(11112);
    /// <summary>
    /// The ids from 11112 to 11194 are the ones the category buttons pass to EncryptedStrings.Get,
    /// so keep both in step.
    /// </summary>
    public static readonly string chlp1 = EncryptedStrings.Get(11124);
    public static readonly string Lysosome1 = EncryptedStrings.Get(11136);
    public static readonly string CellMembrane = EncryptedStrings.Get(11154);
    public static readonly string chls4 = EncryptedStrings.Get(11172);
    /// <summary>
    /// GolgiApparatus1 is the sixth node, the one the TuoZhan button sets.
    /// </summary>
    public static readonly string GolgiApparatus1 = EncryptedStrings.Get(11194);
}
