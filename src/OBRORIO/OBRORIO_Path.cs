//==========================================
//  类型：IEL路径
//  功能：用来存储路径的变量，方便统一化
//==========================================
namespace OBRORIO
{
    /// <summary>
    /// Holds, as public static strings, asset folder paths under Assets/OBRORIO_Resources, paths
    /// rooted at the BaseCanvas prefab path, save and log file locations under
    /// /storage/emulated/0/.OnLineEducation/Save/, and the key names for stored appraisal fields.
    /// Most paths are built by concatenating a field declared above them. Static initializers run
    /// in declaration order, so a new composed field must come after the fields it uses, or it will
    /// read null there. Values are computed once when the type initializes, so reassigning a base
    /// field later does not change fields already built from it. The five fields with no
    /// initializer start null.
    /// </summary>
    public class OBRORIO_Path
    {
        //脚本信息: its Namespace prefixes the names of the scene menu objects
        public static System.Type CSharp_Info = typeof(OBRORIO_Path);
        //总路径
        public static string OBRORIO_Resources = "Assets/OBRORIO_Resources/";
        //--------------------------------------------------------
        //预制体
        public static string R_Prefabs = OBRORIO_Resources + "Prefabs/";
        //材质路径
        public static string R_PrefabsMaterials = R_Prefabs + "Materials/";
        //VR设备交点
        public static string R_VRVisualfocus = R_Prefabs + "VRDevice/Visualfocus";
        //眼睛材质路径
        public static string R_Eye = R_PrefabsMaterials + "Eye";
        //截图材质路径
        public static string R_Screenshot = R_PrefabsMaterials + "Screenshot";
        //截图标题材质路径
        public static string R_ScreenshotTitle = R_Prefabs + "Screenshot_Title/ScreenshotTitle";
        //录制下，服务端登录界面路径
        public static string Server_LoginCS = "Server_Login";
        //录制下，客户端登录界面路径
        public static string Client_LoginCS = "Client_Login";
        //--------------------------------------------------------

        //生成在canvas下的界面
        public static string UI_Base = R_Prefabs + "BaseCanvas/BaseCanvas";
        //监控开关
        public static string UI_MonitorToggle = UI_Base + "/UI_MonitorToggle";
        //语音标题文本与遮罩
        public static string UI_UserVoice_TitleTextT = UI_Base + "/UI_UserVoice/TitleTextT";
        /// <summary>
        /// Shares the UI_UserVoice parent with the field above and differs only in its last
        /// segment. UI_Base ends without a slash, so each child built from it starts with one,
        /// unlike children of R_Prefabs, which ends with a slash. OBRORIO_Resources + "Prefabs/"
        /// gives R_Prefabs, and adding "BaseCanvas/BaseCanvas" gives UI_Base. This field therefore
        /// resolves to
        /// Assets/OBRORIO_Resources/Prefabs/BaseCanvas/BaseCanvas/UI_UserVoice/TitleTextM.
        /// </summary>
        public static string UI_UserVoice_TitleTextM = UI_Base + "/UI_UserVoice/TitleTextM";
        //客户端设备
        public static string UI_Clients = UI_Base + "/UI_Clients";
        //用于底部项目投影
        public static string UI_ProjectBG = UI_Base + "/UI_ProjectBG";
        //主菜单
        public static string UI_Main_Menu = UI_Base + "/UI_Main_Menu";
        //主菜单子路径
        public static string Menu_MainChildPath = UI_Main_Menu + "/Main/";
        //主菜单下的Main界面
        public static string UI_Main_Menu_Main = UI_Base + "/UI_Main_Menu/Main";
        //截图
        public static string UI_Main_Menu_Main_Screenshot = Menu_MainChildPath + "Screenshot";
        //黑屏开关
        public static string UI_Main_Menu_Main_BlankScreen = Menu_MainChildPath + "BlankScreen";
        //防蓝光开关
        public static string UI_Main_Menu_Main_AntiBlueRay = Menu_MainChildPath + "AntiBlueRay";
        //状态信息
        public static string UI_Main_Menu_Main_ClientState = Menu_MainChildPath + "ClientState";

        //全体教育
        public static string UI_Main_Scene = UI_Base + "/UI_Scene";
        //提示
        public static string UI_Main_Title_Prompt_Info = UI_Base + "/UI_Title_Prompt_Info";
        //飞机
        public static string UI_Plane_Label = UI_Base + "/UI_Plane_Label";
        //模式切换
        public static string UI_SceneMode = UI_Base + "/UI_Main_SceneMode";
        //自由模式
        public static string UI_SceneMode_Freedom = UI_Base + "/UI_Main_SceneMode/UI_Freedom";
        //引导模式
        public static string UI_SceneMode_Guidance = UI_Base + "/UI_Main_SceneMode/UI_Guidance";
        //点击模式
        public static string UI_SceneMode_Click = UI_Base + "/UI_Main_SceneMode/UI_Click";

        //状态信息
        public static string UI_StateInfo = "Info";
        //课程名
        public static string UI_State_ClassName = UI_Main_Scene + "/Info/ClassName";
        //在线数量
        public static string UI_State_OnLineCount = UI_Main_Scene + "/Info/OnlineCount";
        //离线数量
        public static string UI_State_OffLineCount = UI_Main_Scene + "/Info/OfflineCount";
        //设备ID与设备名
        public static string UI_State_ClientIDAndName = UI_Main_Scene + "/ClientInfo/Client/Name";
        //学号
        public static string UI_State_StudentNo = UI_Main_Scene + "/ClientInfo/Client/StudentNo";
        //是否在线
        public static string UI_State_IsOnline = UI_Main_Scene + "/ClientInfo/Client/MachineState";
        //客户端缩略图
        public static string UI_State_Thumbs = UI_Main_Scene + "/ClientInfo/Client/MachineThumb";
        //客户端缩略图父集
        public static string UI_State_ThumbsRoot = UI_Main_Scene + "/ClientInfo/Client/MachineThumb/MachineThumbRoot";
        //客户端无图
        public static string UI_State_UnImage = UI_Main_Scene + "/ClientInfo/Client/UnImage";
        //文本：当前老师
        public static string UI_Record_TeacherText = UI_Main_Scene + "/Record_Canvas/MainPanel/InfoPanel/TeacherText";
        //文本：当前课程
        public static string UI_Record_ClassNameText = UI_Main_Scene + "/Record_Canvas/MainPanel/InfoPanel/ClassNameText";
        //文本：当前课程
        public static string UI_Record_LessonNameText = UI_Main_Scene + "/Record_Canvas/MainPanel/InfoPanel/LessonNameText";
        //文本：课堂效果
        public static string UI_Record_ClassroomEffect = UI_Main_Scene + "/Record_Canvas/MainPanel/AppraisePanel/ClassroomEffect";
        //文本：评价
        public static string UI_Record_AppraiseText = UI_Main_Scene + "/Record_Canvas/MainPanel/AppraisePanel/ToggleContent/AppraiseText";
        //文本：自定义评价
        public static string UI_Record_CustomAppraiseText = UI_Main_Scene + "/Record_Canvas/MainPanel/AppraisePanel/ToggleContent/CustomAppraiseText";
        //文本：评价按钮
        public static string UI_Record_AppraiseButton = UI_Main_Scene + "/Record_Canvas/MainPanel/AppraisePanel/AppraiseButton";
        //文本：课堂记录
        public static string UI_Record_ClassRegister = UI_Main_Scene + "/Record_Canvas/MainPanel/PhotoPanel";
        //按钮：退出教室
        public static string UI_Record_Quit = UI_Main_Scene + "/Record_Canvas/MainPanel/QuitPanel";
        //按钮：MBS退出教室
        public static string UI_Record_MBSQuit = UI_Main_Scene + "/Record_Canvas/MainPanel/MBSQuitPanel";

        //按钮：确定
        public static string UI_Hint_Confirm = UI_Main_Scene + "/Hint_Confirm";

        //截图部分
        //截图：按钮
        public static string UI_Photo_Buttons = UI_Main_Scene + "/Record_Canvas/Photo_Buttons";
        //截图：图片
        public static string UI_Photo_Images = UI_Main_Scene + "/Record_Canvas/Photo_Buttons/Content_Image/Image";
        //截图：保存按钮
        public static string UI_Photo_Buttons_SaveReminder = UI_Main_Scene + "/Record_Canvas/Photo_Buttons/Content_Image/SaveReminder";
        //截图：保存/取消按钮
        public static string UI_Photo_Buttons_SaveCancel = UI_Main_Scene + "/Record_Canvas/Photo_Buttons/Content_Image/SaveCancel";
        //截图：保存按钮
        public static string UI_Photo_Buttons_DisabledBtn = UI_Main_Scene + "/Record_Canvas/Photo_Buttons/Content_Image/DisabledButton";
        //截图：提示：“图片已保存至xxx”
        public static string UI_Photo_Buttons_ImageReminder = UI_Main_Scene + "/Record_Canvas/Photo_Buttons/Content_Image/ImageReminder";
        //截图：缩略图弹出动画路径
        public static string UI_Photo_ThumbAnimaton = UI_Main_Scene + "/Record_Canvas/Photo_Buttons/Content_Image/UI_ThumbAnimaton";
        //截图：图片弹出动画路径
        public static string UI_Photo_LoadIAnimaton = UI_Main_Scene + "/Record_Canvas/Photo_Buttons/Content_Image/UI_LoadIAnimaton";

        //保存课程信息路径
        public static string Save_Path = "/storage/emulated/0/.OnLineEducation/Save/";
        //保存评测信息路径
        public static string Save_EstimatePath = Save_Path + "Estimate.txt";
        //保存退出信息路径
        public static string Save_QuitInfoPath = Save_Path + "QuitInfo.txt";
        //保存评价老师
        public static string Save_Appraise_Teacher = "Appraise_Teacher";
        //保存评价课程的年级
        public static string Save_Appraise_GradeName = "Appraise_GradeName";
        //保存评价课程的班级
        public static string Save_Appraise_ClassName = "Appraise_ClassName";
        //保存评价课程的项目
        public static string Save_Appraise_ProjectName = "Appraise_ProjectName";
        //保存评价课程的课程
        public static string Save_Appraise_LessonName = "Appraise_LessonName";
        //保存评价课程的包名
        public static string Save_Appraise_BundleIdentifier = "Appraise_BundleIdentifier";
        //保存评价课程的星级评价
        public static string Save_Appraise_StarCount = "Appraise_StarCount";
        //保存评价课程的选择文本
        public static string Save_Appraise_Title = "Appraise_Title";
        //保存评价课程的评价文本
        public static string Save_Appraise_AppraiseInfo = "Appraise_AppraiseInfo";
        //保存评价课程的开始时间
        public static string Save_Appraise_StartTime = "Appraise_StartTime";
        //保存评价课程的结束时间
        public static string Save_Appraise_EndTime = "Appraise_EndTime";
        //保存评价老师ID
        public static string Save_Appraise_TeacherID = "Appraise_TeacherID";

        //保存退出方式文本
        public static string Save_QuitType = "QuitType";

        //服务端缩略图路径
        public static string ThumbPath_Server;
        //服务端图片路径
        public static string ImagePath_Server;
        //总文件夹
        public static string Path_Base;
        //图片
        public static string ImagePath_Save;
        //PIC路径
        public static string Path_PIC;

        //客户端日志路径
        static string ClientLog = "/storage/emulated/0/.OnLineEducation/Save/Client.Log";
        //服务端日志路径
        static string ServerLog = "/storage/emulated/0/.OnLineEducation/Save/Server.Log";
    }
}
