/// <summary>
/// Link names the narrow-mouth bottle of experiment 019 (_XiKouPingZ_019) gives its link points.
/// </summary>
public static class LabNameTable
{
    /// <summary>Link name of the points that join the desk box (passed to Lab3D.AddTCBoxA, as most apparatus name it).</summary>
    public const string LINKTCBoxA = "TCBoxA";
}
