/// <summary>
/// 引流玻璃棒（_BoLiBangYL_S）用到的层名、药品传送类型与触发体名。
/// </summary>
public static class FloatLayout
{
    // 被鼠标拿起拖动的物体所在层（CameraMain_S 拾取时设置的层）
    public static readonly string C_MouseDrag3 = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588);
    // LabRongQi.SendYaoPin 的传送类型：液体
    public static readonly string C_xiPenTi = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346);
    // 接受滴液的物体上的触发体名
    public const string C_JiaoBanZuo = "JiaoBanZuo";
}
