/// <summary>
/// Names of the scene objects that scripts look up with GameObject.Find.
/// </summary>
public static class NewTools
{
    /// <summary>The screen UI canvas.</summary>
    public const string names_Canva = "Canvas";
    /// <summary>The main camera (Unity's default name).</summary>
    public const string names_MainCamera = "Main Camera";
}
