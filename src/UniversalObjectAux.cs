/// <summary>
/// 通用物体的类型编号（火柴盒 _HuoChaiHe_S 用作物体类型与碰撞盒连接名）。
/// </summary>
public static class UniversalObjectAux
{
    public enum universalObjectType
    {
        HuoChainHe
    }
}
