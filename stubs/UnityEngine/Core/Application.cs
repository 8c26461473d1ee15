// Stands in for the Unity engine: Application (paths, quitting, the log event); the host is the desktop player.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string s_DataPath;
        static LogCallback s_Log;

        // settable; by default the folder of the program, where the csproj copies Resources/
        public static string dataPath
        {
            get { return s_DataPath ?? (s_DataPath = AppContext.BaseDirectory.Replace('\\', '/').TrimEnd('/')); }
            set { s_DataPath = value; }
        }

        public static string persistentDataPath
        {
            get
            {
                string p = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent").Replace('\\', '/');
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        // Asks the player loop to stop: OnApplicationQuit is sent at the end of the frame, the process keeps running.
        public static void Quit() { StandIn.PlayerLoop.s_QuitRequested = true; }

        public static void OpenURL(string url) { }
        public static void ExternalCall(string functionName, params object[] args) { }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        public static event LogCallback logMessageReceived { add { s_Log += value; } remove { s_Log -= value; } }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback log = s_Log;
            if (log == null) return;
            try { log(condition, stackTrace, type); }
            catch (Exception e) { Console.WriteLine("Exception in a log handler: " + e); }
        }
    }
}
