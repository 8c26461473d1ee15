/// <summary>
/// Lab settings shared by apparatus scripts.
/// </summary>
public static class LabConfig
{
    /// <summary>Layer of an object that is being grabbed and dragged.</summary>
    public const string LAYER_GRABABLE = "Grabbable";
}
