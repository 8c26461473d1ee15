/// <summary>
/// 首页说明文本的分类（strCurrentNoteType 的取值）
/// </summary>
public static class FenFaZongKongZhi_S
{
    // 实验简介
    public const string strJJNoteType = "JIANJIE";
    // 实验目的
    public const string strMDNoteType = "Mu";
    // 实验器材
    public const string strQCNoteType = "Qi";
    // 实验步骤
    public const string strBZNoteType = "Bu";
    // 实验结论
    public const string strJLNoteType = "Lun";
    // 实验原理
    public const string strSYYLNoteType = "Yuan";
}
