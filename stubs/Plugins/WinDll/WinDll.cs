// Stands in for the host's Windows file dialog (comdlg32 GetOpenFileName/GetSaveFileName, reached
// through WinDll and the OpenFileName record): no dialog is shown. The dialog answers with the path
// set in the stand-in-only WinDll.NextPath (used once), else it is cancelled.
using System.IO;
using System.Runtime.InteropServices;

/// <summary>The dialog's request and answer (the caller takes Marshal.SizeOf of it, so it has a sequential layout).</summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public class OpenFileName
{
    public int structSize;
    public string filter;
    public string file;
    public int maxFile;
    public string fileTitle;
    public int maxFileTitle;
    public string initialDir;
    public string title;
    public int flags;
    public string defExt;
}

public static class WinDll
{
    /// <summary>Stand-in only: the path the next open or save dialog answers with; null cancels it.</summary>
    public static string NextPath;

    public static bool GetOpenFileName(OpenFileName ofn) { return Answer(ofn); }
    public static bool GetSaveFileName(OpenFileName ofn) { return Answer(ofn); }

    static bool Answer(OpenFileName ofn)
    {
        string path = NextPath;
        NextPath = null;
        if (string.IsNullOrEmpty(path) || ofn == null) return false;
        ofn.file = path;
        ofn.fileTitle = Path.GetFileName(path);
        return true;
    }
}
