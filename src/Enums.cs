/// <summary>
/// 实验 garvetec_chu_083 用到的枚举：可重置的实验对象的标签（GameObject.tag）。
/// </summary>
public static class Enums
{
    public enum LabObjectTag
    {
        PV
    }
}
