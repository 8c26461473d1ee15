/*
 * Keeps a lazily created singleton that maps each language name to its LanData and tracks which
 * one is selected. Init first registers every language, from files under Path_Lan or, if that
 * listing is null, from Resources text assets. It then selects one. Selecting reads that
 * language's file only if it is not yet parsed, then raises the init event so subscribers can
 * refresh. GetMessage reads from the selected table, and the save methods write language text
 * files back under ResPath.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;//读写文件流
using System.Text;
using UnityEngine;
using DALMEVIA.Files;
using DALMEVIA.Main;

namespace DALMEVIA.Language {
    public class LanguageMain {
        private static LanguageMain ins;
        Dictionary<string, LanData> ld = new Dictionary<string, LanData>();
        string useLdName;

        private event InitLanguage event_Init;

        private event InitLanguage event_save;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateThisLanPath() {
            string path = PathData.Ins.ResPath + PathData.Ins.Path_ThisLauPath;
            // Both starter files get the same braces-only content.
            string strC = "{\r\n\r\n}";
            string strE = "{\r\n\r\n}";
            MyFileSystem.WriteFile(path, LanguageState.Chinese.ToString() + PathData.Ins.DataTypeTxt, strC, false);
            MyFileSystem.WriteFile(path, LanguageState.English.ToString() + PathData.Ins.DataTypeTxt, strE, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SaveLanTxt(LanguageObject[] q) 
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < q.Length; i++) {
                // Writes name, separator, saved text for each object, adding a separator between
                // objects but not after the last; objects A and B give A|a|B|b where | stands for
                // DataInv[0]. An empty array writes an empty string.
                sb.Append(i != q.Length - 1 ? q[i].PathName + PathData.Ins.DataInv[0] + q[i].Save() + PathData.Ins.DataInv[0] : q[i].PathName + PathData.Ins.DataInv[0] + q[i].Save());
            }

            string path = PathData.Ins.ResPath + PathData.Ins.Path_ThisLauPath;
            // Output always goes to the Chinese file name.
            MyFileSystem.WriteFile(path, LanguageState.Chinese.ToString() + PathData.Ins.DataTypeTxt, sb.ToString(), false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddEventInit(InitLanguage eve) {
            // Removing before adding keeps a handler from being registered twice when this is
            // called repeatedly.
            event_Init -= eve;
            event_Init += eve;
        }

        public static LanguageMain Ins {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (ins == null) {
                    ins = new LanguageMain();
                }
                return ins;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Empty() {
            // The next Ins access builds a new instance, so loaded tables, the selection and event
            // subscribers are dropped.
            ins = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetMessage(string id) {
            if (ld.ContainsKey(useLdName)) {
                return ld[useLdName].GetData(id);
            } else {
                // Returns null when the selected language is not registered; a missing id also
                // yields null through GetData.
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Init(string lanName) {
            // LoadText must run first because SetLanguage ignores names not already in ld. It uses
            // Dictionary.Add, so registering the same name twice on one instance throws.
            LoadText();
            SetLanguage(lanName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitEventInvoke() {
            if (event_Init != null) {
                event_Init();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLanguageName() {
            return useLdName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string[] GetLanguageAllName() {
            string[] temp = new string[ld.Count];
            ld.Keys.CopyTo(temp, 0);
            return temp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLanguage(string lanName) {
            // An unknown name changes nothing and raises no event.
            if (ld.ContainsKey(lanName)) {
                useLdName = lanName;
                SelectLanguage(useLdName);
                InitEventInvoke();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectLanguage(string lanName) {
            // Tables already parsed are not read again, so switching back to a language costs no
            // file access.
            if (ld[lanName].IsInit) return;
            ld[lanName].Init(MyFileSystem.ReadFile(PathData.Ins.Path_Lan, ld[lanName].name));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadText() {
            string[] curAllFileName = MyFileSystem.GetFileAllName(PathData.Ins.Path_Lan, false);
            if (curAllFileName == null) {
                // With no file listing, languages come from bundled text assets and are parsed
                // immediately, keyed by asset name.
                TextAsset[] textAsset = Resources.LoadAll<TextAsset>(PathData.Ins.Path_ThisLauPath);
                for (int i = 0; i < textAsset.Length; i++) {
                    LanData tempLanData = new LanData();
                    tempLanData.name = textAsset[i].name + PathData.Ins.DataTypeTxt;
                    tempLanData.Init(textAsset[i].text);
                    ld.Add(textAsset[i].name, tempLanData);
                }
                return;
            }

            for (int i = 0; i < curAllFileName.Length; i++) {
                LanData tempLanData = new LanData();
                tempLanData.name = curAllFileName[i] + PathData.Ins.DataTypeTxt;
                // Init with an empty string leaves IsInit false, so the file content is read on
                // first selection by SelectLanguage.
                tempLanData.Init("");
                ld.Add(curAllFileName[i], tempLanData);
            }
        }
    }
}
