/// <summary>
/// Whether the split (拆分) view is on; ControlPos leaves objects unclamped and without gravity
/// while it is.
/// </summary>
public static class _ChaiFen
{
    public static bool isFen;
}
