/// <summary>
/// 实验 garvetec_chu_087 的气路连接：试管口与导气枪（LingQiang）连接点的连接类型（Lab3D.LinkByProperty.linkType）。
/// </summary>
public static class GasPipeLine
{
    public const string linkTypeSW = "LingQiang";
}
