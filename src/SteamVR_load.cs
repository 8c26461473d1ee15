using UnityEngine.XR;

/// <summary>
/// 设定下一次启用的 VR 设备
/// </summary>
public static class SteamVR_load
{
    public static void Setting_Name(string name)
    {
        XRSettings.LoadDeviceByName(name);
    }
}
