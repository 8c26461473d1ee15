/*
 * Holds one language's text table as key/value pairs parsed from a single string whose parts
 * alternate key, value, key, value, split on PathData.Ins.DataInv. IsInit becomes true only once a
 * string with at least two parts has been parsed, so the table can be registered empty and filled
 * later; lookups and the key and value arrays all read the same dictionary.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
using DALMEVIA.Main;

namespace DALMEVIA.Language {
    [Serializable]
    public class LanData {
        private Dictionary<string, string> list = new Dictionary<string, string>();
        public string name;

        private bool isInit;
        private bool isAlter;
        public const string enter = "\r\n";

        public bool IsInit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isInit; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(string value) {
            list.Clear();
            // Removing carriage returns makes CRLF and LF text split into identical parts.
            value = value.Replace("\r", "");
            var str = value.Split(PathData.Ins.DataInv);
            // Fewer than two parts, as with an empty string, leaves the table empty and IsInit
            // false.
            if (str.Length >= 2) {
                int i = 0;
                // An odd part count leaves the last key without a value, and it is skipped.
                while (i + 1 < str.Length) {
                    if (list.ContainsKey(str[i])) {
                        // Operands evaluate left to right, so the key is str[i] and the value
                        // str[i+1]; a repeated key keeps the later value and logs a warning.
                        list[str[i++]] = str[i++];
                        UnityEngine.Debug.LogWarning("重复");
                        continue;
                    }
                    list.Add(str[i++], str[i++]);
                }
                isInit = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddData(string name, string value) {
            isAlter = true;
            // Dictionary.Add throws if the key already exists.
            list.Add(name, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsContainsKey(string name) {
            return list.ContainsKey(name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetData(string value) {
            if (list.ContainsKey(value)) {
                return list[value];
            }
            // A missing key returns null rather than throwing.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetKey() {
            string[] temp = new string[list.Keys.Count];
            // Keys and Values of one unmodified dictionary enumerate in matching order, so
            // GetKey()[n] pairs with GetValue()[n].
            list.Keys.CopyTo(temp, 0);
            return temp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetValue() {
            string[] temp = new string[list.Values.Count];
            list.Values.CopyTo(temp, 0);
            return temp;
        }
    }
}
