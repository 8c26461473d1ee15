using UnityEngine;

/// <summary>
/// 调试输出
/// </summary>
public static class Debuger
{
    public static void Log(object message)
    {
        // Forwards the message to Unity's Debug.Log unchanged.
        Debug.Log(message);
    }
}
