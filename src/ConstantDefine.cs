/// <summary>
/// Names the scripts share for scene settings.
/// </summary>
public static class ConstantDefine
{
    /// <summary>The layer the lab objects lie on while nothing drags them (Lab3D.DEFAULT).</summary>
    public const string ObjectLayerName = "Default";
}
