using System;
using UnityEngine;

/// <summary>
/// 相机位置数据：CameraMain_S 用 Alt+/ 把各相机的位置与角度写入 ma 并存成 JSON；
/// 切换 VR 设备时保存正在加载的场景的 AsyncOperation。
/// </summary>
public class DataManage_S : MonoBehaviour
{
    public static DataManage_S Instance;

    public static AsyncOperation AsyncOperation;

    public CameraData ma = new CameraData();

    void Awake()
    {
        // The last DataManage_S to wake becomes Instance.
        Instance = this;
    }

    [Serializable]
    public class CameraData
    {
        /// <summary>场景中前四个相机的位置与角度</summary>
        public CameraTransform[] SerChange = new CameraTransform[] { new CameraTransform(), new CameraTransform(), new CameraTransform(), new CameraTransform() };
    }

    [Serializable]
    public class CameraTransform
    {
        /// <summary>
        /// Three floats each, x, y and z.
        /// </summary>
        public float[] UserHead_Pos = new float[3];
        public float[] UserHead_Rot = new float[3];
    }
}
