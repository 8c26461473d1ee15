/*
 * Wraps System.IO file and folder calls for a Unity program: writing JPG images, loading textures
 * and sprites, reading and writing text whole or by line, writing key/value files, listing names
 * and deleting. Two-argument methods build the full path as folder + Bias + name, and every writer
 * first calls CreateFile on the folder so the directory exists before the file is opened.
 * Exceptions are caught inside each method and passed to Log, so callers see only a null, empty or
 * false result, or nothing at all. The texture and sprite readers all go through the one-path
 * ReadTexture2D.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DALMEVIA.Main;
namespace DALMEVIA.Files
{
    /// <summary>
    /// All members are static, so the Bias separator and the Text target are shared by every caller
    /// in the program.
    /// </summary>
    public class MyFileSystem
    {
        /// <summary>
        /// Bias is placed between a folder and a file name in every two-argument path, so it must
        /// hold the separator the callers expect: the one PathData joins its paths with.
        /// </summary>
        public static string Bias = PathData.Bias, sNull = "";
        /// <summary>
        /// When this is set, Log writes each message into this UI Text instead of sending it to
        /// Debuger.Log.
        /// </summary>
        public static Text text;
        /// <summary>
        /// Both slash kinds are listed so that GetFileAllName can cut the name off paths that mix
        /// them.
        /// </summary>
        private static char[] pathSeparators = { '/', '\\' };

        #region 图片文件相关
        /// <summary>
        /// 写入图片
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteImage(string path, string fName, Texture2D t)
        {
            try
            {
                // FileInfo.Create does not make missing directories, so the folder has to exist
                // first.
                CreateFile(path);
                // Create truncates an existing file, so an older image with the same name is
                // replaced.
                FileStream fStream = new FileInfo(path + Bias + fName).Create();
                // The data is always JPG, whatever extension fName carries.
                byte[] datas = t.EncodeToJPG();
                fStream.Write(datas, 0, datas.Length);
                fStream.Close();
                fStream.Dispose();
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
            }
        }
        /// <summary>
        /// 读取Texture2D
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Texture2D ReadTexture2D(string pathName, int width, int height)
        {
            byte[] datas;
            FileStream fStream;
            try
            {
                fStream = new FileStream(pathName, FileMode.Open, FileAccess.Read);
                fStream.Seek(0, SeekOrigin.Begin);
                // The buffer is sized from the stream length, so the whole file is read in one
                // call.
                datas = new byte[fStream.Length];
                fStream.Read(datas, 0, (int)fStream.Length);
                fStream.Close();
                fStream.Dispose();
                // width and height only set the starting size, because LoadImage resizes the
                // texture to the image. For example, a 2x2 request loading a 512x256 PNG ends up
                // as 512x256.
                Texture2D t = new Texture2D(width, height);
                t.LoadImage(datas);
                return t;
            }
            catch (Exception e)
            {
                Log("读取Texture2D失败：" + e.ToString());
            }
            // This is reached only after an exception, so null means the file could not be opened
            // or read.
            return null;
        }
        /// <summary>
        /// 读取Texture2D
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Texture2D ReadTexture2D(string path, string fName, int width, int height)
        {
            Texture2D t = null;
            try
            {
                // A failed read has already been logged inside the one-path overload, so only a
                // null check is needed here.
                Texture2D t1 = ReadTexture2D(path + Bias + fName, width, height);
                if (t1 == null)
                {
                    Log("加载路径：");
                    t = null;
                }
                else
                {
                    t = t1;
                }
            }
            catch (Exception e)
            {
                Log(e.ToString());
                return null;
            }
            return t;
        }
        /// <summary>
        /// 读取Sprite
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Sprite ReadSprite(string path, string fName, int width, int height)
        {
            Sprite s = null;
            try
            {
                Texture2D t = ReadTexture2D(path + Bias + fName, width, height);
                if (t == null)
                {
                    Log("加载路径：");
                    s = null;
                }
                else
                {
                    // The rect covers the whole loaded texture and the pivot is its centre. For
                    // example, a 512x256 texture gives Rect(0,0,512,256) with pivot (0.5,0.5).
                    s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.one * 0.5f);
                }
            }
            catch (Exception e)
            {
                Log(e.ToString());
                return null;
            }
            return s;
        }
        /// <summary>
        /// 读取Sprite
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Sprite ReadSprite(string pathName, int width, int height)
        {
            Sprite s = null;
            try
            {
                Texture2D t = ReadTexture2D(pathName, width, height);
                if (t != null)
                {
                    // This uses the same full-texture rect and centred pivot as the two-argument
                    // ReadSprite.
                    s = Sprite.Create(t, new Rect(0, 0, t.width, t.height), Vector2.one * 0.5f);
                }
                else
                {
                    Log("加载路径：");
                    s = null;
                }
            }
            catch (Exception e)
            {
                Log(e.ToString());
                return null;
            }
            return s;
        }
        /// <summary>
        /// 遍历所有图片名称
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> ReadSpriteList(string _path)
        {
            List<string> list = new List<string>();
            // A missing folder gives null, while an existing folder with no PNG files gives an
            // empty list, so callers can tell the two apart.
            if (Directory.Exists(_path))
            {
                DirectoryInfo direction = new DirectoryInfo(_path);
                // Only the top folder is searched, and the entries are full paths, not the bare
                // names that GetFileAllName returns.
                FileInfo[] files = direction.GetFiles("*.png");
                foreach (FileInfo file in files)
                {
                    list.Add(file.FullName);
                }
            }
            else list = null;
            return list;
        }
        #endregion

        #region 文本文件相关
        /// <summary>
        /// 文件是否存在
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsExist(string path, string fName)
        {
            try
            {
                return File.Exists(path + Bias + fName);
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// 读取文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReadFile(string path, string fName)
        {
            try
            {
                StringBuilder m = new StringBuilder();
                StreamReader sw = null;
                sw = File.OpenText(path + Bias + fName);
                m.Append(sw.ReadToEnd());
                sw.Close();
                sw.Dispose();
                // A missing or unreadable file returns "" as well, so an empty file and a failed
                // read look the same to the caller.
                return m.ToString().Equals(sNull) ? "" : m.ToString();
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
            return "";
        }
        /// <summary>
        /// 按行读取文本
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> ReadFileLine(string path, string fName)
        {
            StreamReader sw = null;
            List<string> list = new List<string>();
            try
            {
                // ReadLine strips the line endings, and a file that ends in a newline gets no
                // extra empty entry.
                sw = File.OpenText(path + Bias + fName);
                while (!sw.EndOfStream) list.Add(sw.ReadLine());
                sw.Close();
                sw.Dispose();
                return list;
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
            // Null marks a failed open or read, unlike the empty list that an empty file produces.
            return null;
        }
        /// <summary>
        /// 按行写入文本
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteFileLine(string path, string fName, string[] value, bool isAdd = false)
        {
            try
            {
                CreateFile(path);
                FileInfo t = new FileInfo(path + Bias + fName);
                StreamWriter sw = null;
                // A new file and isAdd false both start from an empty file; only an existing file
                // with isAdd true is appended to.
                if (!t.Exists) sw = t.CreateText();
                else if (!isAdd) sw = t.CreateText();
                else sw = t.AppendText();
                // Every entry gets its own line terminator, so {"a","b"} writes "a", newline, "b",
                // newline.
                for (int i = 0; i < value.Length; i++) sw.WriteLine(value[i]);
                sw.Close();
                sw.Dispose();
                return true;
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
            return false;
        }
        /// <summary>
        /// 写入文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteFile(string path, string fName, string value, bool isAdd = false)
        {
            try
            {
                CreateFile(path);
                FileInfo t = new FileInfo(path + Bias + fName);
                StreamWriter sw = null;
                // The file is chosen the same way as in WriteFileLine: truncate unless it exists
                // and isAdd is true.
                if (!t.Exists) sw = t.CreateText();
                else if (!isAdd) sw = t.CreateText();
                else sw = t.AppendText();
                // Write adds no terminator, so appending "b" to a file holding "a" gives "ab".
                sw.Write(value);
                sw.Close();
                sw.Dispose();
            }
            catch (Exception e)
            {
                Log(e.ToString());
                return false;
            }
            // True is returned only when no step threw.
            return true;
        }
        /// <summary>
        /// 获取当前文件夹所有文件名
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] GetFileAllName(string path, bool isSuffix = false)
        {
            try
            {
                // A missing folder falls through to the null return.
                if (Directory.Exists(path))
                {
                    // Only top-level files are listed, as full paths that the loop replaces in
                    // place with names.
                    string[] files = Directory.GetFiles(path);
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Only the slashes are split, so the last piece is the whole file name.
                        // With isSuffix true it keeps its extension; otherwise only the last
                        // extension is removed, so "a.b.png" gives "a.b".
                        string[] strs = files[i].Split(pathSeparators);
                        files[i] = isSuffix ? strs[strs.Length - 1] : Path.GetFileNameWithoutExtension(strs[strs.Length - 1]);
                    }
                    return files;
                }
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
            return null;
        }
        /// <summary>
        /// 按分隔符写入键值数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool WriteFile(string path, string fName, string[] keys, string[] values)
        {
            try
            {
                CreateFile(path);
                // The first character of PathData.Ins.DataInv goes between each key and its value
                // and between pairs, as LanData.Init splits it; the file is always overwritten.
                return WriteFile(path, fName, AppendString(keys, values, PathData.Ins.DataInv[0].ToString()), false);
            }
            catch (Exception e)
            {
                Log(e.ToString());
                return false;
            }
        }
        /// <summary>
        /// 拼接数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string AppendString(object keys, object values, object Inv)
        {
            StringBuilder m = new StringBuilder();
            // Keys and values are paired by index, and Inv goes before every key except the first.
            // With keys {a,b}, values {1,2} and ',' the result is a,1,b,2. values must be at least
            // as long as keys.
            for (int i = 0; i < ((Array)keys).Length; i++) m.Append(string.Concat(i == 0 ? sNull : Inv, ((object[])keys)[i], Inv, ((object[])values)[i]));
            return m.ToString();
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 创建文件夹
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreateFile(string path)
        {
            try
            {
                // CreateDirectory also makes any missing parent folders, so one call covers a
                // nested path.
                if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteFile(string path, string sName)
        {
            try
            {
                // File.Delete raises no error for a file that is absent from an existing folder,
                // so nothing is logged in that case.
                File.Delete(path + Bias + sName);
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteFileOne(string pathName)
        {
            try
            {
                // This takes a complete path, unlike the two-argument DeleteFile, which joins
                // folder and name with Bias.
                File.Delete(pathName);
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteFile(string path)
        {
            try
            {
                // The true flag removes the folder with all its files and subfolders. A missing
                // folder throws, and the error is only logged.
                Directory.Delete(path, true);
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
        }
        /// <summary>
        /// 输出
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Log(object str)
        {
            // Each message replaces the Text's content, so only the latest error stays visible
            // there.
            if (text != null) text.text = (string)str;
            else Debuger.Log(str);
        }
        #endregion
    }
}
