using UnityEngine;

namespace DALMEVIA.BelnelioTool
{
    /// <summary>
    /// 常用字符串
    /// </summary>
    public static class MYSTRING
    {
        /// <summary>
        /// 截图保存路径
        /// </summary>
        public static class 路径
        {
            // 截图缩略图
            public static string THUMBNAIL_PATH { get { return Application.dataPath + "/Screenshot/Thumbnail"; } }
            // 截图原图
            public static string IMAGE_PATH3 { get { return Application.dataPath + "/Screenshot/Image"; } }
        }
    }
}
