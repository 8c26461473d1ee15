/*
 * Holds the capture size, 576 by 360, which keeps the 16:10 ratio of the 1920 by 1200 constants.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MonitoringConfig
{
    public const float texOff = 0.3f;

    public const int texWidth = 1920; // 画像保存のサイズ

    public const int texHeight = 1200;

    public static int width;

    public static int height;

    static MonitoringConfig()
    {
        width = 576;
        height = 360;
    }
}
