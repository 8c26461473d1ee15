/// <summary>
/// 木条（_MuTiao_c）用到的层名。
/// </summary>
public static class GameVersionManage
{
    // 被鼠标拿起拖动的物体所在层（CameraMain_S 拾取时设置的层）
    public static string GetLayer_ShiNeiWu()
    {
        return vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(588);
    }
}
