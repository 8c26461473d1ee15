/*
 * Holds a fixed catalogue of labs in parallel static arrays, where one index ties a scene name in
 * strUnityNO to a display name in strLabName, a node value in strLabNode and a demo flag in
 * isDemo. The static constructor allocates 111 slots per array and sets the shared current-state
 * fields to their starting values. init must then be called to fill rows 0 to 84 and set labCount
 * to 85. The lookup methods scan strUnityNO linearly and return the first match, either as the
 * name with its first three characters removed or as the row index. A scene with no row yields an
 * empty string or -1.
 */
using UnityEngine;


public static class Garvetec_Chu_Labs
{
    /// <summary>
    /// Filled by init. Slots at labCount and above stay null, and the lookups treat them as no
    /// match because string equality with null is false.
    /// </summary>
    public static string[] strUnityNO;//场景名称
    /// <summary>
    /// Each entry must be at least three characters long, because both name lookups cut off the
    /// first three with Substring. A shorter entry at a matching row would make Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static string[] strLabName;//实验名称
    /// <summary>
    /// Several rows reuse the same node key, so one node value groups labs that need not sit next
    /// to each other. For example, rows 0 to 3 all read key 67476, and rows 20, 34, 38 and 45 all
    /// read key 68952.
    /// </summary>
    public static string[] strLabNode;//实验节点
    /// <summary>
    /// Indexed like strUnityNO, so SceneNameToIndex gives the slot to check here. A new bool array
    /// starts all false, and init sets exactly 17 rows to true.
    /// </summary>
    public static bool[] isDemo;
    /// <summary>
    /// Only slot 31 is assigned, by the static constructor. init leaves this array alone, so every
    /// other slot stays null.
    /// </summary>
    public static string[] LabsName;//实验对象名前缀，[31] 滤纸（garvetec_zenvano_058 药匙判断碰到的对象）
    /// <summary>
    /// Number of filled rows: 0 until init runs, then 85. SceneNameToLabName and SceneNameToIndex
    /// stop at this bound, so before init they find nothing.
    /// </summary>
    public static int labCount;
    private static string target;
    private static string source;

    public static string currentNode;
    public static string currentScene;
    public static float ScrollbarVerticalValue;
    public static bool isPassNetFailed;


    //返回实验名称（非clone名）
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string GetLabNameFromUnityNO(string unityNO)
    {
        // Scans all 111 slots of strUnityNO rather than stopping at labCount. Slots past the
        // filled rows hold null, which never equals the argument, so they are passed over without
        // error. If a scene name appeared in two rows, the first one wins.
        for (int i = 0; i < strUnityNO.Length; ++i)
        {
            // Uses string ==, an exact ordinal comparison, so a scene name that differs only in
            // letter case or has extra whitespace does not match.
            if (strUnityNO[i] == unityNO)
            {
                // Drops the first three characters. An entry "xx_Sample" of length 9 becomes
                // Substring(3, 6), which returns "Sample".
                return strLabName[i].Substring(3, strLabName[i].Length - 3);
            }
        }


        // Reached when no row matches, which includes every call made before init, since only null
        // slots exist then. It logs the requested name and returns an empty string, so callers
        // must test for "" rather than null.
        Debug.LogError("GetLabNameFromUnityNO error : " + unityNO);
        return "";
    }
    /// <summary>
    /// Fills the catalogue row by row, advancing i after each row, so the order of entries fixes
    /// each lab's index; 85 rows land in indices 0 to 84 of the 111-slot arrays. Every value comes
    /// from KX0HrYNeb called with a numeric key, except four scene names written as literals. Must
    /// run after the static constructor has allocated the arrays, which C# ensures once any member
    /// is touched, and before the lookups are relied on.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void init()
    {
        // Shared row cursor: each row writes all three arrays at the same i, which keeps
        // strUnityNO, strLabName and strLabNode aligned. Inserting a row shifts every later index,
        // including the hard-coded isDemo indices further down.
        int i = 0;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67432);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67458);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67476);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67568);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67594);
        // Reusing the previous row's node key places this lab under the same node as row 0.
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67476);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67614);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67640);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67476);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67688);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67714);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67476);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(11086);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67768);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67810);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67902);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67928);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67958);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39522);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68008);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(67958);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68054);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68080);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68104);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58548);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68158);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68104);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68182);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68208);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68104);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68232);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68258);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68104);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68296);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68322);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68104);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68368);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68394);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68104);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(48788);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68416);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68446);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68512);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68538);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68562);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9092);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68628);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68562);
        ++i;
        // The literal scene names follow index plus one: index 16 holds garvetec_chu_017, and
        // indices 45, 46 and 48 below hold garvetec_chu_046, garvetec_chu_047 and
        // garvetec_chu_049.
        strUnityNO[i] = "garvetec_chu_017";
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68652);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68562);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68680);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68706);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68736);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39652);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68806);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68736);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68856);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68882);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68736);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(50036);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68920);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68952);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(43916);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69002);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69026);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69110);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69136);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69026);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69158);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69184);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69208);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69278);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69304);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69208);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(65786);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69336);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69208);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69372);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69398);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69418);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39760);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69480);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69506);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39442);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69576);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69506);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8550);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69594);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69626);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69678);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69704);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69626);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69748);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69774);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69626);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69816);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69842);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69872);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69960);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69986);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(69872);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39678);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70010);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68952);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70038);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70064);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70106);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70192);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70218);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70106);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70244);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70270);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70106);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39376);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70298);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68952);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(9118);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70334);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70360);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70436);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70462);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70360);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(52452);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70482);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70360);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39416);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70508);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70360);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58730);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70526);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70576);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(39720);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70652);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70576);
        ++i;
        strUnityNO[i] = "garvetec_chu_046";
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70670);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(68952);
        ++i;
        strUnityNO[i] = "garvetec_chu_047";
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70704);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70360);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70724);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70750);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70782);
        ++i;
        strUnityNO[i] = "garvetec_chu_049";
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70858);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70892);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70974);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71000);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70892);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71024);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71050);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71076);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(56104);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71164);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(70892);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71202);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71228);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71246);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58522);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71314);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71246);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(31822);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71356);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71246);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23618);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71382);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71246);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71414);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71440);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71246);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58808);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71466);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71494);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58834);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71558);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71494);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71586);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71612);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71636);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58756);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71708);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71636);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58782);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71750);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71636);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71794);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71820);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71942);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71968);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71992);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72018);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72064);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72090);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(23644);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72118);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72140);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72166);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58414);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72188);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72220);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72246);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72270);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72296);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72318);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72344);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72362);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(34090);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72440);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72362);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(34064);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72478);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72362);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72512);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72538);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72362);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58574);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72570);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(58652);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72596);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(71860);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72622);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72648);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72686);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72766);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72792);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72686);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72828);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72854);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72686);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(29582);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72880);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72920);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(8460);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72994);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(72686);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(61632);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73026);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73054);
        ++i;
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(29950);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73134);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73166);
        ++i;
        // Last row, index 84. No ++i follows it, so i still equals the last filled index when
        // labCount is computed.
        strUnityNO[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(29976);
        strLabName[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73244);
        strLabNode[i] = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73166);

        // i is 84 here, so labCount becomes 85. Any row appended after the last one needs its own
        // ++i first, or it overwrites row 84 and labCount stays short.
        labCount = i + 1;

        // All 17 demo indices are below 85, so each points at a filled row, and every other row
        // keeps the default false. These are raw positions, so reordering the rows above changes
        // which labs are flagged.
        isDemo[4] = true;
        isDemo[13] = true;
        isDemo[15] = true;
        isDemo[16] = true;
        isDemo[20] = true;
        isDemo[22] = true;
        isDemo[28] = true;
        isDemo[29] = true;
        isDemo[30] = true;
        isDemo[34] = true;
        isDemo[39] = true;
        isDemo[40] = true;
        isDemo[42] = true;
        isDemo[49] = true;
        isDemo[53] = true;
        isDemo[55] = true;
        isDemo[83] = true;
    }
    /// <summary>
    /// Gives the same mapping as GetLabNameFromUnityNO, but the scan is bounded by labCount and a
    /// miss is not logged. Before init, labCount is 0, so the loop body never runs and the result
    /// is "".
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static string SceneNameToLabName(string strSceneName)
    {
        for (int i = 0; i < labCount; ++i)
        {
            // The same ordinal match as the other lookup. Because the scan stops at labCount,
            // slots 85 to 110 are never compared.
            if (strUnityNO[i] == strSceneName)
            {
                // The same three-character cut as in GetLabNameFromUnityNO, with the same need for
                // entries of length three or more.
                return strLabName[i].Substring(3, strLabName[i].Length - 3);
            }
        }
        return "";//若找不到返回空
    }
    /// <summary>
    /// Returns the first matching row so callers can read the parallel arrays, for example isDemo
    /// at that index. A result of -1 means no match and must be checked before indexing, since
    /// using -1 as an array index throws IndexOutOfRangeException.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static int SceneNameToIndex(string strSceneName)
    {
        for (int i = 0; i < labCount; ++i)
        {
            // The first match returns at once, so if two rows shared a scene name, the later row
            // could never be reached through this method.
            if (strUnityNO[i] == strSceneName)
            {
                return i;
            }
        }
        return -1;
    }
    #region 模板函数
    /// <summary>
    /// Runs once, before the first access to any static member of this class, so every caller sees
    /// allocated arrays. It calls pAGeiHyzAbsKF before any field here is assigned, then loads
    /// target and source through KX0HrYNeb, allocates 111 slots per array and sets the shared state
    /// to its starting values. It does not fill the catalogue; that is left to init.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static Garvetec_Chu_Labs()
    {
        cH8IXcwQY4Peh2qpAn.xrUtBVoaXtCT6B0w6a.pAGeiHyzAbsKF(); 

        // Assigned once, through the same keyed KX0HrYNeb call as the catalogue values. Both
        // fields are private, so only code inside this class can read them.
        target = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73276);
        source = vJiGl01UUJfXfNWas3.DyyVDbaRvM1YfIq9il.KX0HrYNeb(73320);

        // With 111 slots, rows 85 to 110 stay empty after init. The capacity caps the catalogue: a
        // write to index 111 or beyond would throw IndexOutOfRangeException.
        strUnityNO = new string[111];//主要用于unity场景切换
        strLabName = new string[111];//实际实验名称不包括前面两个字母
        strLabNode = new string[111];//实验节点
        isDemo = new bool[111];
        LabsName = new string[111];
        // Set here rather than in init, so this value is in place as soon as the class is touched,
        // even if init never runs.
        LabsName[31] = "LvZhi";
        // Starts at 0 so that lookups bounded by labCount see no rows until init raises it.
        labCount = 0;

        // Both start as empty strings rather than null, so comparing or concatenating them works
        // before anything else assigns them.
        currentNode = "";
        currentScene ="";

        // Starts at 1, the upper end of the 0 to 1 value range that Unity scrollbars use.
        ScrollbarVerticalValue = 1;
        isPassNetFailed = false;
    }
    #endregion
}
