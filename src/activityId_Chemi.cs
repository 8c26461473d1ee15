namespace IEM
{
    /// <summary>
    /// 药匙（garvetec_YaoChi_S）按场景区分取药量时比较的场景名（Lab3D.currentSceneName）。
    /// </summary>
    public static class activityId_Chemi
    {
        /// <summary>
        /// Each value repeats its constant's name and has to match the scene name exactly, letter
        /// case included. If a scene is renamed, change its value here too, or the comparison stops
        /// matching.
        /// </summary>
        public const string DesktopTC_chemiWaiWeiLiu = "DesktopTC_chemiWaiWeiLiu";
        public const string DesktopTC_chemiJSXiaoHuGuanJi = "DesktopTC_chemiJSXiaoHuGuanJi";
        public const string DesktopTC_chemiBuFuZhi = "DesktopTC_chemiBuFuZhi";
        public const string DesktopTC_chemiChuShi = "DesktopTC_chemiChuShi";
        public const string DesktopTC_chemiZhengFaXiShuChi = "DesktopTC_chemiZhengFaXiShuChi";
        public const string DesktopTC_chemiPengZhuangWeiLiu = "DesktopTC_chemiPengZhuangWeiLiu";
        public const string DesktopTC_chemiHuanBaoTingChe = "DesktopTC_chemiHuanBaoTingChe";
        public const string DesktopTC_chemiCS = "DesktopTC_chemiCS";
        public const string DesktopTC_chemiZenvanoMengSuanJi = "DesktopTC_chemiZenvanoMengSuanJi";
        public const string DesktopTC_chemishijigai = "DesktopTC_chemishijigai";
        public const string DesktopTC_chemiSheQu = "DesktopTC_chemiSheQu";
        public const string DesktopTC_chemiDuoWeiCaoZuo = "DesktopTC_chemiDuoWeiCaoZuo";
        public const string DesktopTC_chemiDingGuJiShiYan = "DesktopTC_chemiDingGuJiShiYan";
        public const string DesktopTC_chemiJianXiaoHuGuan = "DesktopTC_chemiJianXiaoHuGuan";
        public const string DesktopTC_chemiHCLZhangLi = "DesktopTC_chemiHCLZhangLi";
        public const string DesktopTC_chemiYiChu = "DesktopTC_chemiYiChu";
    }
}
