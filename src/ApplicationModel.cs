/// <summary>
/// Layer names the gas cylinder (_YaSuoQiPing_S) checks.
/// </summary>
public static class ApplicationModel
{
    /// <summary>Layer of an object while the mouse drags it (the one Lab3D's link code checks).</summary>
    public const string LayerName_HandObject = "EditControl";
}
