using UnityEngine;

/// <summary>
/// 实验 garvetec_chu_055 的试管：实验控制脚本按试管倾斜与内管液量打开或关闭分层显示。
/// </summary>
public class _ShiGuan_S055 : MonoBehaviour
{
    // 是否显示液体分层
    public bool isNeedLayer;
}
