/// <summary>
/// 玻璃棒（garvetec_chu_BoLiBang）用到的层名。
/// </summary>
public static class TCShare
{
    // 被鼠标拿起拖动的物体所在层（CameraMain_S 拾取时设置的层）
    public static readonly string RAYUSED = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588);
}
