/*
 * Supplies the folder paths, file names, extensions and separator that the data loaders build
 * paths from, through one lazily created shared instance. Static segments and ProjectName are
 * joined into the file names when that instance is built, while the Path_Main, Path_UI and
 * Path_Lan getters read ProjectName again on each call. Disk folders start at
 * Application.dataPath; the UserUI path is relative and is used under ResPath or passed to
 * Resources.LoadAll.
 */
using UnityEngine;
namespace DALMEVIA.Main
{  
    /// <summary>
    /// 路径
    /// </summary>
    public class PathData
    {
        /// <summary>
        /// 用于拼接路径
        /// </summary>
        public static string Bias = "/";
        /// <summary>
        /// Folder segment names; UI and Language each appear twice in their data paths, once as the
        /// top folder and once below ProjectName.
        /// </summary>
        private static string UI = "UI";
        private static string Language = "Language";
        private static string Base = "Base";
        private static PathData ins;
        /// <summary>
        /// 引擎的名字
        /// !注意：最终打包名子
        /// </summary>
        public static string ProjectName = "WDEngine";
        /// <summary>
        /// 数据的示例
        /// </summary>
        public static PathData Ins
        {
            get
            {
                // The instance field initializers run here, on first access, so the file names
                // built then keep the ProjectName of that moment.
                if(ins == null)
                {
                    ins = new PathData();
                }
                return ins;
            }
        }
        /// <summary>
        /// Fixed at construction, e.g. "MainDataWDEngine" with the default ProjectName; a later
        /// change to ProjectName does not reach it.
        /// </summary>
        private string mainfName = "MainData" + ProjectName;
        private string mainPath = Application.dataPath;
        #region Main

        /// <summary>
        /// 主程序数据的Txt名子
        /// </summary>
        public string PathTXTName_Main
        {
            get
            {
                return mainfName;
            }
        }


        /// <summary>
        /// 主程序数据的路路径
        /// </summary>
        public string Path_Main
        {
            get
            {
                return mainPath + ProjectName;
            }
        }
        #endregion

        #region UI
        private string resPath = Application.dataPath + "/Resources/";
        /// <summary>
        /// 资源的路径
        /// </summary>
        public string ResPath
        {
            get 
            {
                return resPath;
            }
        }
        private string uifName = "UIData" + ProjectName;
        /// <summary>
        /// UI数据的Txt名子
        /// </summary>
        public string PathTXTName_UI
        {
            get
            {
                return uifName;
            }
        }

        private string uiPath = Application.dataPath + "/" + UI + "/";
        /// <summary>
        /// UI数据的路径
        /// </summary>
        public string Path_UI
        {
            get
            {
                // With the defaults this gives <dataPath>/UI/WDEngine/UI; ProjectName is read on
                // each call, unlike in uifName.
                return uiPath + ProjectName + Bias + UI;
            }
        }

        private string thisUIPath = "UserUI/";
        /// <summary>
        /// 当前UI路径
        /// </summary>
        public string Path_ThisUI
        {
            get
            {
                return thisUIPath;
            }
        }
        /// <summary>
        /// 当前Base图片路径
        /// </summary>
        public string Path_ThisUIBase
        {
            get
            {
                // Relative to Resources; UIMain joins it to ResPath for disk folders and passes it
                // alone to Resources.LoadAll.
                return thisUIPath + Bias + Base;
            }
        }
        /// <summary>
        /// Base图片路径
        /// </summary>
        public string Path_UIBase
        {
            get
            {
                // Disk folder of the base images, e.g. <dataPath>/UI/WDEngine/UI/Base with the
                // defaults.
                return Path_UI + Bias + Base;
            }
        }
        #endregion

        #region Language
        private string thisLanPath = "UserText/";
        /// <summary>
        /// 自定义语言的Text路径
        /// </summary>
        public string Path_ThisLauPath
        {
            get
            {
                return thisLanPath;
            }
        }

        private string LanfName = "LanguageData" + ProjectName;
        /// <summary>
        /// 语言数据的Txt名子
        /// </summary>
        public string PathLanName_Text
        {
            get
            {
                return LanfName;
            }
        }

        private string LanPath = Application.dataPath + "/" + Language + "/";
        /// <summary>
        /// 语言数据的路径
        /// </summary>
        public string Path_Lan
        {
            get
            {
                // With the defaults this gives <dataPath>/Language/WDEngine/Language.
                return LanPath + ProjectName + Bias + Language;
            }
        }
        #endregion

        #region Sprite
        private string dataName = "SpriteDate";

        /// <summary>
        /// 数据的名子
        /// </summary>
        public string DataName
        {
            get
            {
                // UIMain uses this as the key of the top JSON field under which its UI data
                // entries are stored and read.
                return dataName;
            }
        }
        private string spriteList = "SpriteData";
        /// <summary>
        /// 分割图片生成的TXT名子
        /// SpriteData.txt
        /// </summary>
        public string SpriteList
        {
            get
            {
                return spriteList;
            }
        }
        private char[] dataInv = new char[] { ':'};
        /// <summary>
        /// 数据的分割符
        /// </summary>
        public char[] DataInv
        {
            get
            {
                // Returns the shared array itself, so changing an element changes the separator
                // for every caller.
                return dataInv;
            }
        }

        private string dataTypeTxt = ".txt";
        /// <summary>
        /// 数据类型
        /// </summary>
        public string DataTypeTxt
        {
            get
            {
                return dataTypeTxt;
            }
        }
        private string dataTypePng = ".png";
        /// <summary>
        /// 数据类型
        /// </summary>
        public string DataTypePng
        {
            get
            {
                // UIMain strips this from disk file names to name sprites and appends it to
                // Resources sprite names, so both sources share one key form.
                return dataTypePng;
            }
        }
        #endregion
    }
}
