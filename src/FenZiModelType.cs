/// <summary>
/// The molecules whose description file is looked up in FenZi_Info.FenZiType.
/// </summary>
public enum FenZiModelType
{
    C2H2,
    C2H4,
    C2H4O2,
    C2H5NO2,
    C2H6O
}
