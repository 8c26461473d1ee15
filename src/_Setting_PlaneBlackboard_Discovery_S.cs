/// <summary>
/// 实验环境（Lab3D.labSetting.strSurrounding）的取值：场景中环境对象的名称
/// </summary>
public static class _Setting_PlaneBlackboard_Discovery_S
{
    // 实验室
    public const string strLab = "LabRoom";
    // 半球天空
    public const string strHalfSphere = "HalfSphere";
    // 纯色背景
    public const string strPureColor = "PureColor";
}
