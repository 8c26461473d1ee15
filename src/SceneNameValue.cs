/// <summary>
/// 场景名称
/// </summary>
public static class SceneNameValue
{
    public const string Lab0 = "Lab0";
}
