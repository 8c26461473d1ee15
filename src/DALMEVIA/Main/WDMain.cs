/*
 * Acts as the front entry point and a lazily created singleton. Init sets the project name, then
 * starts the language system and the UI system in that order. The static helpers each run one
 * create, save or load step through the language or UI singleton. Each helper then calls Empty, so
 * the WDMain, UIMain and LanguageMain instances are discarded and the next use starts fresh.
 * Var_LanguageType only stores a LanguageState value and does not change the language selected in
 * LanguageMain.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace DALMEVIA.Main {
    public class WDMain {
        private static WDMain ins;
        private JSONObject js;
        private LanguageState type;

        public static WDMain Ins {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (ins == null) {
                    ins = new WDMain();
                }
                return ins;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        //init频率比较的低，而且也只在一个地方会用到，所以就不用event形式了，就算用也要考虑用observer的形式
        public void Init(string lanName, string projectName) {
            // Keeps the application running while it does not have focus.
            Application.runInBackground = true;
            // The project name is set before the language and UI systems start.
            PathData.ProjectName = projectName;
            DALMEVIA.Language.LanguageMain.Ins.Init(lanName);
            DALMEVIA.UI.UIMain.Ins.Init();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CreatePath() {
            DALMEVIA.Language.LanguageMain.Ins.CreateThisLanPath();
            DALMEVIA.UI.UIMain.Ins.CreateThisUIPath();
            // Resetting here leaves no singleton holding state from the file-creation pass.
            Empty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveImageTxt(UIObject[] q) {
            DALMEVIA.UI.UIMain.Ins.SaveUITxt(q);
            Empty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadImageTxt(UIObject[] q) {
            DALMEVIA.UI.UIMain.Ins.LoadUITxt(q);
            Empty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveLanTxt(LanguageObject[] q) {
            DALMEVIA.Language.LanguageMain.Ins.SaveLanTxt(q);
            Empty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Empty() {
            // Resets UIMain, then LanguageMain, then this instance, so the next Ins access of each
            // creates a new object.
            DALMEVIA.UI.UIMain.Empty();
            //添加资源单键后需要注释下一行，避免被清楚
            DALMEVIA.Language.LanguageMain.Empty();
            ins = null;
        }

        public LanguageState Var_LanguageType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return type; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { type = value; }
        }
    }
}
