/// <summary>
/// 实验中使用的字符串常量（层名、连接类型、对象名、预制体路径）
/// </summary>
public static class LabStringConstant
{
    /// <summary>拖动物体时鼠标射线所投射的控制平面所在层</summary>
    public const string layerNameMouseCtrlButton = "BlackBoard";
    /// <summary>物体随关联平面联动的连接类型</summary>
    public const string physicalCouplingRelation = "TCPlane";
    /// <summary>实验台托盘对象名</summary>
    public const string playerHoldingName = "_TCBoxA";
    /// <summary>实验台托盘预制体路径</summary>
    public const string prefabPathLab = "Chem/TCBoxA/_TCBoxA";
}
