/*
 * Holds a fixed table of per-index display settings and reads a molecule description from a text
 * resource into a LabObjectFenZi. Init fills four parallel arrays by position, so index a in
 * sName, atomename, fSize and color describes one entry; until Init runs, those arrays hold nulls
 * and default values. LoadFenZiFromFile loads the resource named by the object's sResourceName and
 * removes every parenthesis. It then finds each quoted field and the atom and bond lists by
 * searching for substrings, without a JSON parser. The results are written straight onto the
 * object passed in, replacing its atomes and bonds contents.
 */
using UnityEngine;

public static class FenZi_S
{
    /// <summary>
    /// count sets the length of all four arrays when the class is first initialised. Init writes
    /// exactly 47 rows, indices 0 to 46, so a new row needs a larger count or the write throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static int count = 47;
    public static string[] sName = new string[count];
    public static string[] atomename = new string[count];
    public static float[] fSize = new float[count];
    public static Color[] color = new Color[count];
    /// <summary>
    /// A single colour kept outside the per-index table, with all three channels at 0.75 and full
    /// alpha.
    /// </summary>
    public static Color bondColor = new Color(0.75f, 0.75f, 0.75f, 1f);
    public static void Init()
    {
        // a is reset to 0 and then incremented before each later row, so a row's position in this
        // list is its array index.
        int a = 0;

        // Channel values are written on a 0-255 scale and divided by 255f to give Unity's 0-1
        // range, e.g. 25/255f ≈ 0.098; alpha 1 makes every colour opaque.
        a=0; atomename[a] = "C"; fSize[a] = 50f; sName[a] = "SiO2"; color[a] = new Color(25/255f, 180/255f, 255/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 50f; sName[a] = "TiO2"; color[a] = new Color(25/255f, 180/255f, 255/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 60f; sName[a] = "PbI2"; color[a] = new Color(242/255f, 237/255f, 98/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 32f; sName[a] = "ZnO"; color[a] = new Color(242/255f, 237/255f, 98/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 89f; sName[a] = "K2SO3"; color[a] = new Color(122/255f, 122/255f, 122/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 31f; sName[a] = "Cr2O3"; color[a] = new Color(122/255f, 122/255f, 122/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 82f; sName[a] = "NH3(g)"; color[a] = new Color(255/255f, 188/255f, 15/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 82f; sName[a] = "CaMoO4"; color[a] = new Color(255/255f, 188/255f, 15/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 20f; sName[a] = "CO(g)"; color[a] = new Color(255/255f, 188/255f, 15/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 77f; sName[a] = "CeO2"; color[a] = new Color(120/255f, 120/255f, 120/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 77f; sName[a] = "Fe2O3"; color[a] = new Color(120/255f, 120/255f, 120/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 16f; sName[a] = "PbSO4"; color[a] = new Color(120/255f, 120/255f, 120/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 70f; sName[a] = "Sr(OH)2"; color[a] = new Color(90/255f, 130/255f, 215/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 75f; sName[a] = "Ar"; color[a] = new Color(90/255f, 130/255f, 215/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 171f; sName[a] = "MnO2"; color[a] = new Color(90/255f, 130/255f, 215/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 11f; sName[a] = "Fe3O4"; color[a] = new Color(90/255f, 130/255f, 215/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 66f; sName[a] = "Mg(NO3)2"; color[a] = new Color(220/255f, 31/255f, 31/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 60f; sName[a] = "C(s)"; color[a] = new Color(220/255f, 31/255f, 31/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 140f; sName[a] = "GaN"; color[a] = new Color(220/255f, 31/255f, 31/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 9f; sName[a] = "Ca(OH)2"; color[a] = new Color(220/255f, 31/255f, 31/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 64f; sName[a] = "Fe2O3"; color[a] = new Color(120/255f, 210/255f, 100/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 71f; sName[a] = "Sr2PdO4"; color[a] = new Color(120/255f, 210/255f, 100/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 154f; sName[a] = "CsF"; color[a] = new Color(40/255f, 255/255f, 255/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 95f; sName[a] = "Co2O3"; color[a] = new Color(40/255f, 255/255f, 255/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 136f; sName[a] = "CaCO3"; color[a] = new Color(77/255f, 77/255f, 77/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 65f; sName[a] = "HF"; color[a] = new Color(77/255f, 77/255f, 77/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 118f; sName[a] = "AgCl"; color[a] = new Color(87/255f, 87/255f, 87/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 118f; sName[a] = "MgSO3"; color[a] = new Color(87/255f, 87/255f, 87/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 50f; sName[a] = "Ba(OH)2"; color[a] = new Color(87/255f, 87/255f, 87/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 117f; sName[a] = "Ag2S"; color[a] = new Color(150/255f, 50/255f, 210/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 118f; sName[a] = "CO2(g)"; color[a] = new Color(150/255f, 50/255f, 210/255f, 1f);
        a++; atomename[a] = "C"; fSize[a] = 42f; sName[a] = "V2O5"; color[a] = new Color(150/255f, 50/255f, 210/255f, 1f);
        // This row is index 32; from here to the end, sName holds the same placeholder string and
        // atomename varies per row.
        a++; atomename[a] = "S"; fSize[a] = 110f; sName[a] = "无"; color[a] = new Color(200/255f, 75/255f, 210/255f, 1f);
        a++; atomename[a] = "S"; fSize[a] = 110f; sName[a] = "无"; color[a] = new Color(200/255f, 75/255f, 210/255f, 1f);
        a++; atomename[a] = "O"; fSize[a] = 212f; sName[a] = "无"; color[a] = new Color(200/255f, 75/255f, 210/255f, 1f);
        a++; atomename[a] = "Fe"; fSize[a] = 34f; sName[a] = "无"; color[a] = new Color(200/255f, 75/255f, 210/255f, 1f);
        a++; atomename[a] = "I"; fSize[a] = 104f; sName[a] = "无"; color[a] = new Color(160/255f, 130/255f, 0f, 1f);
        a++; atomename[a] = "I"; fSize[a] = 102f; sName[a] = "无"; color[a] = new Color(160/255f, 130/255f, 0f, 1f);
        a++; atomename[a] = "F"; fSize[a] = 184f; sName[a] = "无"; color[a] = new Color(160/255f, 130/255f, 0f, 1f);
        a++; atomename[a] = "F"; fSize[a] = 29f; sName[a] = "无"; color[a] = new Color(160/255f, 130/255f, 0f, 1f);
        a++; atomename[a] = "H"; fSize[a] = 99f; sName[a] = "无"; color[a] = new Color(25/255f, 230/255f, 80/255f, 1f);
        a++; atomename[a] = "N"; fSize[a] = 99f; sName[a] = "无"; color[a] = new Color(25/255f, 230/255f, 80/255f, 1f);
        a++; atomename[a] = "Mn"; fSize[a] = 181f; sName[a] = "无"; color[a] = new Color(25/255f, 230/255f, 80/255f, 1f);
        a++; atomename[a] = "O"; fSize[a] = 203f; sName[a] = "无"; color[a] = new Color(25/255f, 70/255f, 220/255f, 1f);
        a++; atomename[a] = "O"; fSize[a] = 133f; sName[a] = "无"; color[a] = new Color(25/255f, 70/255f, 220/255f, 1f);
        a++; atomename[a] = "Mg"; fSize[a] = 174f; sName[a] = "无"; color[a] = new Color(230/255f, 230/255f, 230/255f, 1f);
        a++; atomename[a] = "Cr"; fSize[a] = 99f; sName[a] = "无"; color[a] = new Color(230/255f, 230/255f, 230/255f, 1f);
    }
    /// <summary>
    /// Requires a TextAsset at sResourceName under a Resources folder; Resources.Load returns null
    /// when nothing is found, and reading .text on it then throws NullReferenceException.
    /// </summary>
    public static void LoadFenZiFromFile(LabObjectFenZi labObjFenZi)
    {
        string sDanzhushiLine = ((TextAsset)Resources.Load(labObjFenZi.sResourceName)).text;
        int id;
        int i;
        string lsTextTemp;
        string[] sTempPath;
        string[] sLines;
        int atomCount;
        int bondCount;
        LabObjectFenZi.Atom atom;
        LabObjectFenZi.Bond bond;

        #region _Bracket_
        // Each pass rescans from the start and removes one "(", then the ")" loop does the same,
        // so brackets inside values are lost too: "Ca(OH)2" becomes "CaOH2".
        id = sDanzhushiLine.IndexOf("(");
        while (id != -1)
        {
            sDanzhushiLine = sDanzhushiLine.Substring(0, id) + sDanzhushiLine.Substring(id + 1, sDanzhushiLine.Length - id - 1);
            id = sDanzhushiLine.IndexOf("(");
        }

        id = sDanzhushiLine.IndexOf(")");
        while (id != -1)
        {
            sDanzhushiLine = sDanzhushiLine.Substring(0, id) + sDanzhushiLine.Substring(id + 1, sDanzhushiLine.Length - id - 1);
            id = sDanzhushiLine.IndexOf(")");
        }
        #endregion

        #region Crush
        //"Name"
        id = sDanzhushiLine.IndexOf("\"Name\":\"");
        // The Name value is cut at the first `",` anywhere in the text, not the first one after
        // the key, so the file must put Name before any other `",`.
        i = sDanzhushiLine.IndexOf("\",");
        // The offset 8 is the length of the key text `"Name":"`, so the substring starts at the
        // first character of the value.
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 8, i - id - 8);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sName = lsTextTemp;

        //"Type"
        id = sDanzhushiLine.IndexOf("\"Type\":\"");
        // The other fields search for the closing quote from just past their key. For example, if
        // `"Type":"Acid"` has its key at id 100, the value starts at 108, the next quote is at
        // 112, and Substring(108, 4) gives "Acid".
        i = sDanzhushiLine.IndexOf("\"", id + 8);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 8, i - id - 8);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sType = lsTextTemp;

        //"Quality"
        id = sDanzhushiLine.IndexOf("\"FenZiLiang\":\"");
        // 14 is the length of `"FenZiLiang":"`; each later field uses the length of its own key in
        // the same way.
        i = sDanzhushiLine.IndexOf("\"", id + 14);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 14, i - id - 14);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sFenZiLiang = lsTextTemp;

        //"MeltingPoint"
        id = sDanzhushiLine.IndexOf("\"RongDian\":\"");
        // 12 matches the 12 characters of `"RongDian":"`.
        i = sDanzhushiLine.IndexOf("\"", id + 12);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 12, i - id - 12);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sRongDian = lsTextTemp;

        //"BoilingPoint"
        id = sDanzhushiLine.IndexOf("\"FeiDian\":\"");
        // 11 matches the 11 characters of `"FeiDian":"`.
        i = sDanzhushiLine.IndexOf("\"", id + 11);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 11, i - id - 11);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sFeiDian = lsTextTemp;

        //"Formula"
        id = sDanzhushiLine.IndexOf("\"FenZiShi\":\"");
        // 12 matches the 12 characters of `"FenZiShi":"`.
        i = sDanzhushiLine.IndexOf("\"", id + 12);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 12, i - id - 12);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sFenZiShi = lsTextTemp;

        //"Density"
        id = sDanzhushiLine.IndexOf("\"MiDu\":\"");
        // 8 matches the 8 characters of `"MiDu":"`.
        i = sDanzhushiLine.IndexOf("\"", id + 8);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 8, i - id - 8);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sMiDu = lsTextTemp;

        //"Solubility"
        id = sDanzhushiLine.IndexOf("\"RongJie\":\"");
        // 11 matches the 11 characters of `"RongJie":"`.
        i = sDanzhushiLine.IndexOf("\"", id + 11);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 11, i - id - 11);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sRongJie = lsTextTemp;

        //"Note"
        id = sDanzhushiLine.IndexOf("\"Note\":\"");
        // 8 matches the 8 characters of `"Note":"`.
        i = sDanzhushiLine.IndexOf("\"", id + 8);
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 8, i - id - 8);
        else
            lsTextTemp = "";
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("},{") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        labObjFenZi.sNote = lsTextTemp;

        #endregion

        #region Atoms
        //atoms
        id = sDanzhushiLine.IndexOf("\"atoms\":[");
        // The atom list ends at the first "]," in the text. The key `"atoms":[` is 9 characters
        // long, so the +10 below also skips the "{" that opens the first atom.
        i = sDanzhushiLine.IndexOf("],");
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 10, i - id - 10);
        else
            lsTextTemp = "";
        // Removing the last atom's "}" leaves entries separated only by "},{". For example,
        // `C,0,1.0,2.0,3.0},{O,1,0.5,0.0,0.0}` splits into "C,0,1.0,2.0,3.0" and
        // "O,1,0.5,0.0,0.0".
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("}") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        sTempPath = lsTextTemp.Split(new string[] { "},{" }, System.StringSplitOptions.None);
        // Clearing first means a reload replaces the object's atoms instead of adding to them.
        labObjFenZi.atomes.Clear();

        //import atom data
        for (atomCount = 0; atomCount < sTempPath.Length; atomCount++)
        {
            // Each atom entry needs at least five comma-separated fields in the order name, index,
            // x, y, z. Fields after the fifth are ignored, and fewer fields throw
            // IndexOutOfRangeException.
            sLines = sTempPath[atomCount].Split(new string[] { "," }, System.StringSplitOptions.None);
            atom = new LabObjectFenZi.Atom();
            atom.sName = sLines[0];
            // The index is taken from the file, not from the atom's position in the list.
            // int.Parse and float.Parse throw FormatException on malformed text and read numbers
            // using the current culture's format.
            atom.atomIndex = int.Parse(sLines[1]);

            //xyz
            atom.localPosition = new Vector3(float.Parse(sLines[2]), float.Parse(sLines[3]), float.Parse(sLines[4]));
            // Atoms are appended in the order they appear in the file.
            labObjFenZi.atomes.Add(atom);
        }
        #endregion


        #region Bonds
        id = sDanzhushiLine.IndexOf("\"bonds\":[");
        // The bond section ends at the first "]" after its key, past the atoms section's own
        // closing marker.
        i = sDanzhushiLine.IndexOf("]", id + 10);
        // As with atoms, the key `"bonds":[` is 9 characters long and the +10 skips the "{" of the
        // first bond.
        if (id != -1)
            lsTextTemp = sDanzhushiLine.Substring(id + 10, i - id - 10);
        else
            lsTextTemp = "";
        // Removing the trailing "}" lets the split below yield bare comma lists, one per bond.
        if (lsTextTemp != "" && lsTextTemp.LastIndexOf("}") == lsTextTemp.Length - 1)
            lsTextTemp = lsTextTemp.Substring(0, lsTextTemp.Length - 1);
        sTempPath = lsTextTemp.Split(new string[] { "},{" }, System.StringSplitOptions.None);
        // The bonds list is also rebuilt from empty on every load.
        labObjFenZi.bonds.Clear();

        //import bond data
        for (bondCount = 0; bondCount < sTempPath.Length; bondCount++)
        {
            // Each bond entry needs at least four fields: two atom indices, a type string and a
            // length.
            sLines = sTempPath[bondCount].Split(new string[] { "," }, System.StringSplitOptions.None);
            bond = new LabObjectFenZi.Bond();

            //indexOf
            bond.atomIndex1 = int.Parse(sLines[0]);
            // The two indices are stored as read from the file. They refer to atomIndex values
            // rather than list positions, and nothing here checks them against the atoms list.
            bond.atomIndex2 = int.Parse(sLines[1]);
            bond.sType = sLines[2];
            bond.length = float.Parse(sLines[3]);

            // Bonds keep their file order in the list.
            labObjFenZi.bonds.Add(bond);
        }
        #endregion
    }
}
