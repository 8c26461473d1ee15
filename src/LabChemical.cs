/// <summary>
/// 药品绘制用的资源路径：药品的材质在 Resources 下的 Materials 目录（ChemYP.material 为材质名）。
/// </summary>
public static class LabChemical
{
    public const string smDrawPath = "Materials/";
}
