/// <summary>
/// 实验对象的标记（用作 GameObject 的 tag，名称即 tag 名）
/// </summary>
public enum LabObjTag
{
    comment
}
