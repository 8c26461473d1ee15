/*
 * Keeps process-wide runtime settings behind a lazily created singleton: user role, VR type,
 * business type, device type, scene mode, test and marketing flags, project and product names, and
 * the logging switches. OnInit runs once per process and loads the saved configuration through
 * OBRORIO_Config.Inl; if loading succeeds, it fills these settings and then derives the device
 * type from the role and VR type. The static L_ properties read and write the singleton's private
 * fields. Changing the role through L_UseType calls SetUserMode, which shows the child object for
 * that role under the object tagged OBRORIO_ID.Tag_IEM and hides the other two. L_SceneMode
 * mirrors its value into the server or client info for the current role, and the two logging flags
 * are not stored here but passed on to Unity's logger and NetSDKManager.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;
using OBRORIO;
using vJiGl01UUJfXfNWas3;

namespace OBRORIO
{
    /// <summary>
    ///  转到默认的命名空间文件
    /// </summary>
    public class OBRORIO_Utility
    {
        //判断是否初始化过
        private static bool IsInit;

        /// <summary>
        ///  是不是测试模式
        /// </summary>
        private bool IsTest;

        /// <summary>
        /// 是不是营销模式
        /// </summary>
        private bool IsMarketingMode;

        /// <summary>
        /// 营销时长
        /// </summary>
        private float MarketingDuration;

        /// <summary>
        /// 项目名称
        /// </summary>
        private string projectName;

        /// <summary>
        /// 产品名称
        /// </summary>
        private string productName;

        /// <summary>
        /// 开始时间
        /// </summary>
        private string startTime;

        /// <summary>
        /// 当前时间
        /// </summary>
        private string curTime;

        /// <summary>
        /// 编译平台
        /// </summary>
        private string buildPCMac;


        /// <summary>
        /// 配置路径
        /// </summary>
        public static string L_PathConfig = Application.dataPath + _Encoder.DecryptString_1("");

        /// <summary>
        /// 项目中得路径
        /// </summary>
        public static string L_ProjectPath = _Encoder.DecryptString_1("");

        /// <summary>
        /// 单例
        /// </summary>
        private static OBRORIO_Utility ins;
        /// <summary>
        /// The first access creates an instance. OnInit later replaces it with the instance it was
        /// called on, so the shared instance can change once during startup.
        /// </summary>
        public static OBRORIO_Utility Ins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (ins == null)
                {
                    ins = new OBRORIO_Utility();
                }
                return ins;
            }
        }
        #region 初始化成员
        /// <summary>
        /// IsInit is static, so the guard holds across instances: after one instance has
        /// initialized, OnInit on any other instance returns at once and does not replace ins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInit()
        {
            if (IsInit)
            {
                return;
            }
            IsInit = true;
            // OnInit makes the initializing instance the shared one before any L_ property is
            // used. Values set through the static properties on an instance created earlier by Ins
            // are dropped when this replacement happens.
            ins = this;
            // When LoadSave returns false, none of the configured values are read. The fields keep
            // their defaults: role Server (enum value 0), VR type VT_Gear, names and build
            // platform null. The device-type switch and the screen settings below still run.
            if (OBRORIO_Config.Inl.LoadSave())
            {
                // System.Enum.Parse throws if the stored string is neither a member name nor a
                // number, and nothing in OnInit catches it. The field is written directly, so the
                // change check in the L_UseType setter is skipped, and SetUserMode is called
                // explicitly on the next line instead.
                l_UseType = (UserType)System.Enum.Parse(typeof(UserType), OBRORIO_Config.Inl.GetInfo_String(_Encoder.DecryptString_1("")));
                SetUserMode(l_UseType);
                L_IsLog = OBRORIO_Config.Inl.GetInfo_Bool(_Encoder.DecryptString_1(""));
                L_IsIEMLog = OBRORIO_Config.Inl.GetInfo_Bool(_Encoder.DecryptString_1("TjqBrgk2Kq"));
                // The test flag must be read before the check below, because that check uses it to
                // decide whether IEM logging may stay on.
                L_IsTest = OBRORIO_Config.Inl.GetInfo_Bool(_Encoder.DecryptString_1("rTeb0FY2H"));
                L_IsMarketingMode = OBRORIO_Config.Inl.GetInfo_Bool(_Encoder.DecryptString_1("uZ8XJaVdqjPPUb8uP_1"));
                L_MarketingDuration =
                    OBRORIO_Config.Inl.GetInfo_Float(_Encoder.DecryptString_1("iFQVGd1Dc5Yo8uABc3"));
                L_VRType = (VRType)System.Enum.Parse(typeof(VRType), OBRORIO_Config.Inl.GetInfo_String(_Encoder.DecryptString_1("0SMENK8ZnWtnUE_5G5I")));
                L_SType = (SType)System.Enum.Parse(typeof(SType), OBRORIO_Config.Inl.GetInfo_String(_Encoder.DecryptString_1("yeatasie")));
                projectName = OBRORIO_Config.Inl.GetInfo_String(_Encoder.DecryptString_1("plzeO6ZX_FKLHYP_KeO2J"));
                productName = OBRORIO_Config.Inl.GetInfo_String(_Encoder.DecryptString_1("ibdONVzI"));
                // startTime is filled only while it is empty, and OnInit body runs only once, so
                // it holds the moment of first initialization. It uses the same format string as
                // L_CurrentTime.
                if (string.IsNullOrEmpty(startTime))
                {
                    DateTime date = System.DateTime.Now;
                    startTime = date.ToString(_Encoder.DecryptString_1("c5jHWhS$RrOYvn8cD$fD9Oh"));
                }
                // Outside test mode, IEM logging is forced off whatever the configuration says.
                // For example, a configuration with the IEM log flag true and the test flag false
                // ends with NetSDKManager's debug status false.
                if (!L_IsTest)
                {
                    L_IsIEMLog = false;
                }
                Assets.NetService.NetSDKManager.SetDebugerStatus(L_IsIEMLog);
                OBRORIO_Log.OnInit(L_IsLog);
                buildPCMac = OBRORIO_Config.Inl.GetInfo_String(_Encoder.DecryptString_1("uTMTsjrvfNM"));
            }
            // The device type depends on the role and, for clients, on the VR type. Server gives
            // DT_PC. Client with VT_VIVE gives DT_NONE, and Client with VT_PICO gives DT_PC.
            // PlayerMode gives DT_NONE. When the configuration failed to load, the default role
            // Server gives DT_PC.
            switch (L_UseType)
            {
                case UserType.Server:
                    {
                        l_DeviceType = DeviceType.DT_PC;
                    }
                    break;
                case UserType.Client:
                    if (L_VRType == global::OBRORIO.OBRORIO_Utility.VRType.VT_VIVE)
                    {
                        l_DeviceType = DeviceType.DT_NONE;
                    }
                    else
                    {
                        l_DeviceType = DeviceType.DT_PC;
                    }
                    break;
                case UserType.PlayerMode:
                    {
                        l_DeviceType = DeviceType.DT_NONE;
                    }
                    break;
                default:
                    break;
            }

            // NeverSleep keeps the screen from dimming, and runInBackground keeps the app updating
            // when its window loses focus.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.runInBackground = true;

            // The setter is used here rather than the field, so the Freedom mode is also pushed
            // into ServerInfo or ClientInfo according to the role chosen above.
            L_SceneMode = SceneMode.Freedom;
            // OBRORIO_FileSystem.DeleteFile is called on OBRORIO_Path.Path_PIC at every first
            // initialization.
            OBRORIO_FileSystem.DeleteFile(OBRORIO_Path.Path_PIC);
        }
        #endregion

        #region 静态属性

        /// <summary>
        /// 用户类型
        /// </summary>
        public static OBRORIO_Utility.UserType L_UseType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.l_UseType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // SetUserMode runs only when the role actually changes. Assigning the current role
                // again does not re-toggle the role objects.
                if (Ins.l_UseType != value)
                {
                    Ins.l_UseType = value;
                    SetUserMode(Ins.l_UseType);
                }
            }
        }

        /// <summary>
        /// VR类型
        /// </summary>
        public static OBRORIO_Utility.VRType L_VRType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.l_VRType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The change check has no side effect; the assignment would give the same result
                // without it.
                if (Ins.l_VRType != value)
                {
                    Ins.l_VRType = value;
                }
            }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public static OBRORIO_Utility.SType L_SType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.l_SType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Ins.l_SType != value)
                {
                    ins.l_SType = value;
                }
            }
        }

        /// <summary>
        /// 设备类型
        /// </summary>
        public static OBRORIO_Utility.DeviceType L_DeviceType
        {
            // Unlike the role, setting the device type has no change check and no side effect.
            // OnInit overwrites it from the role and VR type.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.l_DeviceType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Ins.l_DeviceType = value; }
        }

        /// <summary>
        /// 场景状态模式
        /// </summary>
        public static SceneMode L_SceneMode
        {
            // For Server and Client, each read pulls the current mode from ServerInfo or
            // ClientInfo and caches it in the field, so changes made there are seen. For
            // PlayerMode, the last value set here is returned.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                switch (L_UseType)
                {
                    case UserType.Server:
                        {
                            Ins.l_SceneMode = OBRORIO_Server.ServerInfo.CurrentSceneMode;
                        }
                        break;
                    case UserType.Client:
                        {
                            Ins.l_SceneMode = OBRORIO_Client.ClientInfo.CurrentSceneMode;
                        }
                        break;
                    default:
                        break;
                }
                return Ins.l_SceneMode;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The value is stored locally first, so a PlayerMode instance, which forwards
                // nowhere, still keeps it.
                Ins.l_SceneMode = value;
                switch (L_UseType)
                {
                    case UserType.Server:
                        {
                            OBRORIO_Server.ServerInfo.CurrentSceneMode = Ins.l_SceneMode;
                        }
                        break;
                    case UserType.Client:
                        {
                            OBRORIO_Client.ClientInfo.CurrentSceneMode = Ins.l_SceneMode;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 是否Log输出
        /// </summary>
        public static bool L_IsLog
        {
            // Backed by Unity's global logger, so turning it off silences Debug.Log output across
            // the whole application, not just this class.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Debug.unityLogger.logEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Debug.unityLogger.logEnabled = value; }
        }

        /// <summary>
        /// 是否用于IEM运行输出
        /// </summary>
        public static bool L_IsIEMLog
        {
            // No local field holds this flag; it reads and writes NetSDKManager's debug status
            // directly.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Assets.NetService.NetSDKManager.GetDebugrStatus(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Assets.NetService.NetSDKManager.SetDebugerStatus(value); }
        }

        /// <summary>
        /// 是不是测试模式
        /// </summary>
        public static bool L_IsTest
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.IsTest; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Ins.IsTest = value; }
        }

        /// <summary>
        /// 是不是营销模式
        /// </summary>
        public static bool L_IsMarketingMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.IsMarketingMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Ins.IsMarketingMode = value; }
        }


        /// <summary>
        /// 营销时长
        /// </summary>
        public static float L_MarketingDuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.MarketingDuration; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Ins.MarketingDuration = value; }
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public static string L_ProjectName
        {
            // Read-only and filled only by OnInit from the configuration, so it stays null until a
            // configuration has loaded.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.projectName; }
        }

        /// <summary>
        /// 产品名称
        /// </summary>
        public static string L_ProductName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.productName; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public static string L_StartTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.startTime; }
        }

        /// <summary>
        /// 当前时间
        /// </summary>
        public static string L_CurrentTime
        {
            // Each read formats DateTime.Now again and also stores the text in curTime, so curTime
            // holds the time of the last read.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                DateTime date = System.DateTime.Now;
                return Ins.curTime = date.ToString(_Encoder.DecryptString_1("c5jHWhS$RrOYvn8cD$fD9Oh"));
            }
        }

        /// <summary>
        /// 构建平台
        /// </summary>
        public static string L_BuildPCMac
        {
            // Filled only when the configuration loads in OnInit; otherwise null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Ins.buildPCMac; }
        }
        #endregion

        #region 静态函数

        /// <summary>
        /// 设置VR类型
        /// </summary>
        /// <param name="fromType">起始类型</param>
        /// <param name="totype">现在类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetVRType(VRType fromType, VRType totype)
        {
        }

        /// <summary>
        /// 设置规则类型
        /// </summary>
        /// <param name="_type"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetUserMode(UserType _type)
        {
            // The empty catch swallows any exception, so a failure partway leaves the role objects
            // in whatever active state they had reached.
            try
            {
                // Unity's FindGameObjectWithTag returns only an active object. If no active object
                // carries the tag, nothing is toggled.
                GameObject iem = GameObject.FindGameObjectWithTag(OBRORIO_ID.Tag_IEM);
                Transform server = null;
                Transform client = null;
                Transform playerMode = null;
                if (iem == null)
                {
                    return;
                }
                // Transform.Find looks up a child by name or path under the tagged object. A
                // missing child yields null and is skipped by the checks below.
                server = iem.transform.Find(_Encoder.DecryptString_1("cTw24mc0jZac5z0pD$bnOSpfwb"));
                client = iem.transform.Find(_Encoder.DecryptString_1("cJl3DtdQbVLGi0yhCmxfVeFye"));
                playerMode = iem.transform.Find(_Encoder.DecryptString_1("iGd8nYTwGVI9ECvePLmRem"));
                // Each role case activates its own child and deactivates the other two. For
                // example, Client turns client on and turns server and playerMode off. General has
                // the same value as Server, so it takes the Server branch.
                switch (_type)
                {
                    case UserType.Server:
                        {
                            if (client != null)
                            {
                                client.gameObject.SetActive(false);
                            }
                            if (server != null)
                            {
                                server.gameObject.SetActive(true);
                            }
                            if (playerMode != null)
                            {
                                playerMode.gameObject.SetActive(false);
                            }
                        }
                        break;
                    case UserType.Client:
                        {
                            if (client != null)
                            {
                                client.gameObject.SetActive(true);
                            }
                            if (server != null)
                            {
                                server.gameObject.SetActive(false);
                            }
                            if (playerMode != null)
                            {
                                playerMode.gameObject.SetActive(false);
                            }
                        }
                        break;
                    case UserType.PlayerMode:
                        {
                            if (client != null)
                            {
                                client.gameObject.SetActive(false);
                            }
                            if (server != null)
                            {
                                server.gameObject.SetActive(false);
                            }
                            if (playerMode != null)
                            {
                                playerMode.gameObject.SetActive(true);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch { }
        }
        #endregion

        #region 私有变量
        /// <summary>
        /// 用户类型
        /// </summary>
        private UserType l_UseType;

        /// <summary>
        /// VR类型
        /// </summary>
        private VRType l_VRType;

        /// <summary>
        /// 设置实际运行类型
        /// </summary>
        private SType l_SType;

        /// <summary>
        /// 设备类型
        /// </summary>
        private DeviceType l_DeviceType;

        /// <summary>
        /// 场景状态模式
        /// </summary>
        private SceneMode l_SceneMode;

        /// <summary>
        /// 3D类型
        /// </summary>
        public enum DeviceType
        {
            DT_NONE,
            DT_PC,
            DT_PAD,
        }

        /// <summary>
        /// 实际类型
        /// </summary>
        public enum SType
        {
            ST_Pad,
            ST_PC,
        }

        /// <summary>
        /// 用户类型
        /// </summary>
        public enum UserType
        {
            /// <summary>
            /// Server is the first member and so has value 0, which makes it the default role of a
            /// new instance.
            /// </summary>
            Server,
            Client,
            PlayerMode,
            /// <summary>
            /// Older name of the teacher's role (the PC that uses the ordinary UI); the same value
            /// as Server.
            /// </summary>
            General = Server,
        }

        /// <summary>
        /// Older names of roles for the item events: OnCanvasClick is the teacher's role, where
        /// the gaze ray raises item events while a student is monitored.
        /// </summary>
        public static class LiberyUseType
        {
            /// <summary>
            /// Being a constant equal to UserType.Server, OnCanvasClick compares equal to the
            /// Server role anywhere it is used.
            /// </summary>
            public const UserType OnCanvasClick = UserType.Server;
        }

        /// <summary>
        /// Vr类型
        /// </summary>
        public enum VRType
        {
            /// <summary>
            /// In OnInit, VT_VIVE is the only VR type that changes the device type, and only for
            /// the Client role.
            /// </summary>
            VT_Gear,
            VT_PICO,
            VT_Wave,
            VT_VIVE,
        }
        #endregion
    }
}
