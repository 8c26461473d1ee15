/// <summary>
/// Link types the small spray bottle (_XiaoPenPing_S) gives its link points.
/// </summary>
public static class LinkButton
{
    /// <summary>Link of the bottle standing in a solution holder; the bottle follows it only along z.</summary>
    public const string TYPE_SOLUTION = "Solution";
    /// <summary>Links of the bottle in a pan of the balance (the pans' link type in _TuoPanTianPing_S).</summary>
    public const string TYPE_TIANPINGNEI_INA = "Object";
    public const string TYPE_TIANPINGNEI_INB = "Object";
    /// <summary>Link of the bottle held by a spring clamp.</summary>
    public const string TYPE_TAN_HUANG_JIN = "TanHuangJia";
}
