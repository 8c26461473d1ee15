/*
 * Holds the string keys that the networking code uses for call names and synced fields. Each const
 * value equals its identifier, and the existing comments mark it as client- or server-invoked. The
 * static fields hold opaque hex-style strings. Unlike the consts, they can be reassigned at run
 * time, so the sending and receiving sides must hold identical values for the keys to match.
 */
namespace OBRORIO.NetWork
{
    /// <summary>
    /// 网络协议,根据函数名作为键
    /// </summary>
    public class OBRORIO_Protocol
    {
        /// <summary>
        /// Static fields are read when used rather than copied into calling code, so a reassignment
        /// here changes the key for every reader at once.
        /// </summary>
        public static string Sync_IsBlankScreen = "0xDEE4939FB285490E";
        public static string Sync_IsScreenshot = "0xF0EA14EB6D9C8AAF";
        public static string Sync_CurMMac = "0x71FEA12037A82C1E";
        public static string Sync_SceneMode = "0x20728DA30E3F3F02";
        public static string Sync_Scene = "0xB5EC5225E99F05E6";
        public static string Sync_SameSceneLoadCount = "0xBB3D60B40635601C";

        /// <summary>
        /// The compiler copies each const value into the code that uses it, so a renamed value
        /// takes effect only after every user is rebuilt.
        /// </summary>
        public const string NW_Call_Login = "NW_Call_Login"; //服务端调用:发送登陆

        public const string CTS_Call_Login = "CTS_Call_Login"; //客户端调用

        public const string STC_Call_Login = "STC_Call_Login"; //服务端调用

        public const string NW_Call_BlankScreen = "NW_Call_BlankScreen"; //服务端调用

        public const string STC_Call_Monitor = "STC_Call_Monitor"; //服务端调用

        public const string CTS_Call_Monitor = "CTS_Call_Monitor"; //客户端调用

        public const string STC_Call_Sync = "STC_Call_Sync"; //服务端调用反向同步

        public const string CTS_Call_Sync = "CTS_Call_Sync";//客户端调用同步

        public const string STC_Call_LoadScene = "STC_Call_LoadScene"; //服务端调用加载场景

        public const string Sync = "Sync"; //同步
        public const string Photo = "Photo"; //截图
        public const string P_设备登陆_ = "P_设备登陆_"; //旧版设备登陆


        /// <summary>
        /// Device-related keys use the same opaque format, and they are matched only by exact
        /// string equality.
        /// </summary>
        public static string NW_ID = "0xD2BB4771E8F2F6B0";
        public static string NW_Name = "0x842B5DD5D2D681EA";
        public static string NW_IP = "0x3EBEAD2EFBF4DADC";
        public static string NW_Input = "0x38A4F924BB5ACD02";

        //大协议

        public const string NW_LoginSync = "NW_LoginSync";
        public const string NW_Client = "NW_Client";
        public const string NW_Server = "NW_Server";
        public const string NW_Protocol = "NW_Protocol";
        public const string NW_Photo = "NW_Photo";
        /// <summary>
        /// These static keys can also be reassigned, unlike the const protocol names just above
        /// them.
        /// </summary>
        public static string OX_LoginSync = "0x78E9EB9D7F4A2AB6";
        public static string OX_MonitorUpdata = "0x771E4E8D770A10BA";
        public static string OX_Sync = "0x68B46B2F6E038F0E";
    }
}
