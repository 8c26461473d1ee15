/// <summary>
/// 显示模式（Lab3D.showModel 的取值，与 CameraMain_S.UpdateShowModel 一致）
/// </summary>
public static class GameModel
{
    // 普通电脑屏幕
    public const string ComputerModel = "";
    // 3D 显示（3D 鼠标）
    public const string UnityVideoModel = "3D";
    // VR 头显
    public const string VRTourModel = "Player";
}
