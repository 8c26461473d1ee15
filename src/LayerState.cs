using UnityEngine;

/// <summary>
/// 氢气发生器（garvetec_chu_QinQi）开关的层号。
/// </summary>
public static class LayerState
{
    // 被鼠标点中（拾取）的物体所在层（CameraMain_S 拾取时设置的层）
    public static readonly int E_LABEQUIPMENT = LayerMask.NameToLayer(vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588));
    // Default 层
    public const int E_DEFAULT = 0;
}
