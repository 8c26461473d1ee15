using System.Collections.Generic;

/// <summary>
/// Resource name (a path under Resources, without extension) of each molecule's description file,
/// as FenZi_S.LoadFenZiFromFile reads it.
/// </summary>
public static class FenZi_Info
{
    public static Dictionary<FenZiModelType, string> FenZiType = new Dictionary<FenZiModelType, string>
    {
        { FenZiModelType.C2H2, "FenZi/C2H2" },
        { FenZiModelType.C2H4, "FenZi/C2H4" },
        { FenZiModelType.C2H4O2, "FenZi/C2H4O2" },
        { FenZiModelType.C2H5NO2, "FenZi/C2H5NO2" },
        { FenZiModelType.C2H6O, "FenZi/C2H6O" }
    };
}
