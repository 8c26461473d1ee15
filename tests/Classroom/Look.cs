/*
 * Read-only probes of the classroom program's state that tests call on a teacher or student
 * device. Look reads the server's client table and online count, the student's login address, id,
 * blank-screen flag and scene mode, and the active scene, role and start flag. Watch reads monitor
 * and screenshot flags, counts monitor updates only after HearMonitorUpdates has subscribed, and
 * returns a file's bytes.
 */
using OBRORIO;
using OBRORIO.NetWork;
using UnityEngine.SceneManagement;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: what the device shows, read through the program's own state.
    /// </summary>
    public static class Look
    {
        // ---- teacher ----

        public static int OnLineCount()
        {
            return OBRORIO_Server.ServerInfo.OnLineCount;
        }

        public static bool StudentOnline(int _key)
        {
            // The null and ContainsKey checks make an unknown or not-yet-listed key read as
            // offline rather than fail.
            return OBRORIO_Server.ServerInfo.Cliens != null && OBRORIO_Server.ServerInfo.Cliens.ContainsKey(_key)
                && OBRORIO_Server.ServerInfo.Cliens[_key].ClientInfo.IsOnLine;
        }

        public static string StudentName(int _key)
        {
            // Unlike StudentOnline, this indexes the table directly, so the key must already be
            // listed.
            return OBRORIO_Server.ServerInfo.Cliens[_key].ClientInfo.ClientName;
        }

        public static string StudentLabel(int _key)
        {
            // Passing true also finds a Text on an inactive child, so the label reads even while
            // its panel is hidden.
            return OBRORIO_Server.ServerInfo.Cliens[_key].GetComponentInChildren<UnityEngine.UI.Text>(true).text;
        }

        // ---- student ----

        public static string ClientName()
        {
            return OBRORIO_Client.ClientInfo.ClientName;
        }

        /// <summary>The teacher's address the student's login connects to.</summary>
        public static string ServerAddress()
        {
            return Room.Client.GetComponentInChildren<OBRORIO_C_Login>().ServerIP;
        }

        public static int ClientId()
        {
            return OBRORIO_Client.ClientInfo.ID;
        }

        public static bool ClientBlankScreen()
        {
            return OBRORIO_Client.ClientInfo.IsBlankScreen;
        }

        public static int ClientSceneMode()
        {
            // The enum is returned as its underlying int, so callers compare against numeric mode
            // values.
            return (int)OBRORIO_Client.ClientInfo.CurrentSceneMode;
        }

        // ---- both ----

        public static string ActiveScene()
        {
            return SceneManager.GetActiveScene().name;
        }

        public static string Role()
        {
            return OBRORIO_Utility.L_UseType.ToString();
        }

        public static bool StartDone()
        {
            return OBRORIO_StartIEM.IsInit;
        }
    }
}
namespace Classroom
{
    public static class Watch
    {
        public static bool ClientMonitor()
        {
            return OBRORIO.OBRORIO_Client.ClientInfo.IsMonitor;
        }

        public static bool ClientScreenshot()
        {
            return OBRORIO.OBRORIO_Client.ClientInfo.IsScreenshot;
        }

        public static bool ServerMonitor()
        {
            return OBRORIO.OBRORIO_Server.ServerInfo.IsMonitor;
        }

        private static int monitorUpdates;

        /// <summary>The teacher's monitor listeners (OBRORIO_Server.OnUpdate_Monitor) count the updates they hear.</summary>
        public static void HearMonitorUpdates()
        {
            // Each call adds another handler, so calling it twice counts every update twice; the
            // static count is never reset between calls.
            OBRORIO.OBRORIO_Server.OnUpdate_Monitor += _data => monitorUpdates++;
        }

        public static int MonitorUpdates()
        {
            return monitorUpdates;
        }

        public static byte[] File(string _path)
        {
            return System.IO.File.ReadAllBytes(_path);
        }
    }
}
