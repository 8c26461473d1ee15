/// <summary>
/// 容器之间传送药品的方式（LabRongQi.SendYaoPin 的 sendType）
/// </summary>
public static class ChemDataConst
{
    // 按流量传送液体
    public static string PROPERTY_ID_LIQUID_LIULIANG = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(32346);
}
