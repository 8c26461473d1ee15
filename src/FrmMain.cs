/// <summary>
/// Resource folder of the tool-box sub panels (LabQJX.QJXButton.subPanelQJX is this path plus the
/// panel's name).
/// </summary>
public static class FrmMain
{
    public const string strQJXResDKQH_ResPath = "QJX/";
}
