/// <summary>
/// Names the copper piece of experiment 052 (Tong_052) checks: its drag layer and link type (the
/// ones Lab3D's link code uses: the layer of a dragged object, the desk-box link AddTCBoxA gives)
/// and the names of the plates it scratches (as the brass piece HuangTong_052 names them).
/// </summary>
public static class SteamLink4D
{
    /// <summary>Layer of the piece while the mouse drags it.</summary>
    public const string controllayer = "EditControl";
    /// <summary>Name prefix of the plate the piece scratches (a child of a Lv_052 plate).</summary>
    public const string pnlPaHuai8 = "MuBanDaoK_";
    /// <summary>Name prefix of the other plate the piece rests on (a child of a Tong_052 piece).</summary>
    public const string sketchBrush = "DaoPianB_";
    /// <summary>Link type of the desk box (Lab3D.AddTCBoxA), which the piece follows only along z.</summary>
    public const string HingeName = Lab3D.LABLINK_TYPE_2;
}
