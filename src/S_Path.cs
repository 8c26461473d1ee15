/// <summary>
/// Link type names the reagent bottle (_ShiJiPing_S) checks.
/// </summary>
public static class S_Path
{
    /// <summary>Link type of the desk box (Lab3D.AddTCBoxA): the bottle follows it only along z.</summary>
    public const string LINK_TYPE_POSITION_ONLY = Lab3D.LABLINK_TYPE_2;
}
