/// <summary>
/// 显示模式（Lab3D.showModel 的取值）：屏幕画布或 3D/VR 中的世界画布
/// </summary>
public static class showModelV
{
    // 普通屏幕（_CanvasMain_S 回到平面显示时设置的值）
    public const string showModelScreen = "";
    // 3D 显示
    public const string showModelButton = "3D";
    // VR 显示
    public const string showModelButtonSmaller = "Player";
}

/// <summary>
/// 实验方式（Lab3D.LabModel 的取值）
/// </summary>
public static class labModelV
{
    public const string labModelSimulation = "Lab";
    public const string labModelChem = "Chem";
}

/// <summary>
/// 面板对象名
/// </summary>
public static class panelConstV
{
    // 通用设置对话框（预制体 Dialogs/DialogSetting）
    public const string dialogSettingName = "DialogSetting";
}
