/*
 * Stores permission numbers through XMLInterface as a string array and also offers small text-file
 * helpers. SaveJurisdiction turns each long into its decimal string and LoadJurisdiction parses
 * them back, so {3, 12} saved comes back as {3, 12}. WriteFile first calls CreateFile to make the
 * folder. ReadFile reads the whole file at once. Both file helpers join path + Bias + file name
 * and report failure through their return value instead of throwing.
 */
using System.IO;
using System.Text;
using System;
using UnityEngine;


/// <summary>
/// 权限对象txt文件
/// </summary>
public class JurisdictionOBRORIOTxT
{
    #region Publict Field
    /// <summary> 路径</summary>
    public const string path = "/sdcard/VALRAREL/IEM/VALRARELConfig/";
    /// <summary> txt文件名 </summary>
    public const string txtName = "Jurisdiction.txt";


    /// <summary> 分隔符 </summary>
    public static string Bias;
    /// <summary> 空字符 </summary>
    public static string sNull = "";
    #endregion




    #region Public Function
    /// <summary>
    /// 加载权限
    /// </summary>
    /// <returns></returns>
    public static long[] LoadJurisdiction()
    {
        // SaveJurisdiction passes the same 10, which pairs this load with that save.
        string[] strArrary = XMLInterface.ins().GetJurisdiction(10);
        long[] value = new long[strArrary.Length];
        for (int i = 0; i < strArrary.Length; i++)
        {
            // long.Parse throws on an empty or non-numeric entry, and nothing here catches it, so
            // one bad entry stops the whole load.
            value[i] = long.Parse(strArrary[i]);
            Debug.Log("#\\Q48a6r133_abc343r1!qwe」ュ┽@リ#^#" + value[i]);
        }
        return value;
    }


    /// <summary>
    /// 保存权限
    /// </summary>
    /// <param name="value"></param>
    public static void SaveJurisdiction(long[] value)
    {
        string[] strArrary = new string[value.Length];
        for (int i = 0; i < strArrary.Length; i++)
        {
            strArrary[i] = $"{value[i]}";
        }
        XMLInterface.ins().SetJurisdiction(strArrary, 10);
    }


    /// <summary>
    /// 写入txt文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fName"></param>
    /// <param name="value"></param>
    /// <param name="isAdd"></param>
    /// <returns></returns>
    public static bool WriteFile(string path, string fName, string value, bool isAdd = false)
    {
        StreamWriter writer = null;
        try
        {
            CreateFile(path);
            FileInfo file = new FileInfo(path + Bias + fName);
            // A missing file is created even when isAdd is true, and an existing file is
            // overwritten unless isAdd asks to append.
            if (!file.Exists || !isAdd) { writer = file.CreateText(); }
            else { writer = file.AppendText(); }
            writer.Write(value);
            writer.Close(); writer.Dispose();
            return true;
        }
        catch (Exception) { return false; }
    }


    /// <summary>
    /// 检测并创建路径
    /// </summary>
    /// <param name="path"></param>
    public static void CreateFile(string path)
    {
        // Errors are swallowed here, so a folder that can't be made only shows up later, when
        // WriteFile returns false.
        try { if (!Directory.Exists(path)) { Directory.CreateDirectory(path); } }
        catch (Exception) { }
    }


    /// <summary>
    /// 读取txt文件
    /// </summary>
    /// <param name="path"></param>
    /// <param name="fName"></param>
    /// <returns></returns>
    public static string ReadFile(string path, string fName)
    {
        StreamReader sr = null;
        try
        {
            // File.OpenText throws when the file is missing, and the catch below then returns an
            // empty string, so a missing file and an empty file give the same result.
            sr = File.OpenText(path + Bias + fName);
            StringBuilder builder = new StringBuilder();
            builder.Append(sr.ReadToEnd());
            sr.Close(); sr.Dispose();
            if (builder.ToString().Equals(sNull)) { return sNull; }
            return builder.ToString();
        }
        catch (Exception) { return ""; }
    }
    #endregion
}
