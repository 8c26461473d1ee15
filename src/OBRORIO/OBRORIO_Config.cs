/*
 * Keeps a list of text entries in a static singleton, writes it out as a text file and reads it
 * back from a Unity Resources text asset. A session starts with StartSave or LoadSave, which set
 * DataList. AddInfo appends entries, and the GetInfo methods find values by splitting each entry
 * on ':'. EndSave joins the entries into one line, replaces the file under
 * OBRORIO_Utility.L_PathConfig, then drops both the singleton and the list. The static
 * OBRORIO_CreateFileConfig writes a given string without touching that list.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

namespace OBRORIO {
    public class OBRORIO_Config {
        // ---------------------- 唯一实例 --------------------------

        static private OBRORIO_Config l_Config;
        /// <summary>
        /// Created on first access. After OBRORIO_Destroy, the next access builds a fresh instance
        /// whose DataList is null.
        /// </summary>
        static public OBRORIO_Config Inl {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                if (l_Config == null) {
                    l_Config = new OBRORIO_Config();
                }
                return l_Config;
            }
        }

        /// <summary>
        /// Replaces rather than appends: the delete builds the same path as the FileInfo below, so
        /// CreateText is the usual branch. Any failure, including a missing directory, is only
        /// logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OBRORIO_CreateFile(string path, string name, string info) {
            StreamWriter txt = null;
            try {
                OBRORIO_DeleteFileConfig(path, name, true);
                FileInfo file = new FileInfo(path + OBRORIO_ID.N_112530 + name);
                if (!file.Exists) {
                    txt = file.CreateText();
                }
                else {
                    txt = file.AppendText();
                }
                txt.WriteLine(info);
                txt.Close();
                txt.Dispose();
            } catch (Exception e) {
                UnityEngine.Debug.Log(OBRORIO_ID.Error_1001 + e);
            }
        }

        /// <summary>
        /// Works without the singleton. _Resources picks one of two separator constants, and the
        /// delete gets the same flag so it removes the very file about to be written.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void OBRORIO_CreateFileConfig(string path, string name, string info, bool _Resources = true) {
            StreamWriter txt = null;
            try {
                OBRORIO_DeleteFileConfig(path, name, _Resources);
                FileInfo _File;
                
                if (_Resources) {
                    _File = new FileInfo(path + OBRORIO_ID.N_112530 + name);
                }
                else {
                    _File = new FileInfo(path + OBRORIO_ID.N_5520 + name);
                }

                if (!_File.Exists) {
                    txt = _File.CreateText();
                }
                else {
                    txt = _File.AppendText();
                }

                txt.WriteLine(info);

                txt.Close();
                txt.Dispose();
            } catch (Exception e) {
                UnityEngine.Debug.Log(OBRORIO_ID.Error_1001 + e);
            }
        }

        /// <summary>
        /// A null list returns before the delete, so the existing file stays in place. Otherwise
        /// the whole list becomes a single line, and on failure an opened writer is closed before
        /// logging.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OBRORIO_CreateFile(string path, string name, ArrayList info) {
            StreamWriter txt = null;
            if (info == null) {
                return;
            }
            try {
                OBRORIO_DeleteFile(path, name);
                // This separator must match the one in OBRORIO_DeleteFile, or the old file
                // survives and is appended to.
                FileInfo file = new FileInfo(path + OBRORIO_ID.N_5164 + name);
                if (!file.Exists) {
                    txt = file.CreateText();
                }
                else {
                    txt = file.AppendText();
                }
                txt.WriteLine(ArrayListToString(info));
                txt.Close();
                txt.Dispose();
            } catch (Exception e) {
                if (txt != null) {
                    txt.Close();
                    txt.Dispose();
                }
                UnityEngine.Debug.Log(OBRORIO_ID.Error_1001 + e);
            }
        }
        /// <summary>
        /// Each item is followed by the OBRORIO_ID.N_48 separator, so the result ends with one:
        /// items "a" and "b" give "a", sep, "b", sep. An empty list leaves the string null, and
        /// WriteLine(null) writes only a line break.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ArrayListToString(ArrayList _info) {
            string m_String = null;
            for (int i = 0; i < _info.Count; i++) {
                m_String += _info[i] + OBRORIO_ID.N_48;
            }
            return m_String;
        }

        /// <summary>
        /// Splits on '\n' and drops the last piece: "a\nb\n" gives ["a","b"], but "a\nb" gives only
        /// ["a"]. With "\r\n" endings each line keeps its '\r'. A missing or non-text asset makes
        /// the cast or .text throw, which returns null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ArrayList OBRORIO_ReadResourceTxt(string _file) {
            try {
                string[] pieces = ((TextAsset)Resources.Load(_file)).text.Split('\n');
                ArrayList lines = new ArrayList();

                for (int i = 0; i < pieces.Length - 1; i++) {
                    lines.Add(pieces[i]);
                }
                return lines;
            } catch { return null; }
        }

        // ------------------------------ 删除存档 --------------------------

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OBRORIO_DeleteFile(string path, string name) {
            // File.Delete does nothing when the file is absent, so a first save works. It throws
            // when the directory is missing, and the caller catches that.
            File.Delete(path + OBRORIO_ID.N_5164 + name);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OBRORIO_DeleteFileConfig(string path, string name, bool _Resources) {
            // The flag must select the same separator as the caller's FileInfo path. Otherwise
            // another file is deleted and the old one is appended to.
            if (_Resources) {
                File.Delete(path + OBRORIO_ID.N_112530 + name);
            }
            else {
                File.Delete(path + OBRORIO_ID.N_5520 + name);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OBRORIO_Destroy() {
            // Only clears the static reference: a caller still holding this instance keeps using
            // it, and the next Inl access builds a new one.
            l_Config = null;
        }

        // =================================================   配置 ================================================

         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartSave() {
             // Leaves DataList empty but non-null, which AddInfo needs before it records anything.
             if (DataList != null) {
                  if (DataList.Count > 0) {
                    DataList.Clear();
                }
             }
             else {
                 DataList = new ArrayList();
             }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddInfo(string _key, string _value) {
            // Ignored when DataList is null, before StartSave or after EndSave. Duplicate keys are
            // all kept, and FindInFo returns the first.
            if (DataList != null) {
                DataList.Add(_key + OBRORIO_ID.N_18786 + _value);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddInfo(string _info) {
            // Found later only if the text splits on ':' into exactly two parts.
            if (DataList != null) {
                DataList.Add(_info);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetInfo_String(string _key) {
            return FindInFo(_key);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckProperty(string _key) {
            // True even for an empty value, since "key:" yields "" rather than null.
            if (FindInFo(_key) != null) {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// A missing key, a value other than true or false, or a null DataList all give false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool GetInfo_Bool(string _key) {
            try {
                return Boolean.Parse(FindInFo(_key));
            } catch {
                return false;
            }
        }

        /// <summary>
        /// The numeric getters let errors escape: a missing key passes null and throws
        /// ArgumentNullException, bad text throws FormatException and out-of-range text throws
        /// OverflowException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Int32 GetInfo_Int32(string _key) {
            return Int32.Parse(FindInFo(_key));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Int64 GetInfo_Int64(string _key) {
            return Int64.Parse(FindInFo(_key));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetInfo_Int(string _key) {
            return int.Parse(FindInFo(_key));
        }

        /// <summary>
        /// float.Parse follows the current culture, so "1.5" can fail where the decimal mark is a
        /// comma.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public float GetInfo_Float(string _key) {
            return float.Parse(FindInFo(_key));
        }

        /// <summary>
        /// Returns the value of the first entry that splits on ':' into exactly two parts with the
        /// key first: "volume:5" gives "5". Entries like "time:12:30" are skipped, a missing key
        /// gives null, and a null DataList throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string FindInFo(string _key) {
            string[] Name = null;
            ArrayList Info = DataList;
            for (int i = 0; i < Info.Count; i++) {
                Name = Info[i].ToString().Split(':');
                if (Name.Length == 2) {
                    if (Name[0] == _key) {
                        return Name[1];
                    }
                }
            }
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void EndSave() {
            // After writing, the singleton is released and DataList cleared, so later AddInfo
            // calls on this instance are ignored until StartSave.
            OBRORIO_CreateFile(OBRORIO_Utility.L_PathConfig, OBRORIO_ID.N_112538, DataList);
            OBRORIO_Destroy();
            DataList = null;
        }
        /// <summary>
        /// True when the asset loaded into DataList. Otherwise EndSave writes a file holding one
        /// line break and leaves DataList null, so StartSave is needed before adding entries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool LoadSave() {
            DataList = OBRORIO_ReadResourceTxt(OBRORIO_ID.N_112562);
            if (DataList != null) {
                return true;
            }
            DataList = new ArrayList();
            EndSave();
            return false;
        }

        private ArrayList config;
        /// <summary>
        /// Entries of the current session. Null outside a session, which AddInfo ignores but
        /// FindInFo cannot handle.
        /// </summary>
        private ArrayList DataList;

    }
}
