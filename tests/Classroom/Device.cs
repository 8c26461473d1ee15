using System.IO;
using System.Xml;
using UnityEngine;

namespace Classroom
{
    /// <summary>
    /// Runs inside a Side: the device's folder, its settings file and its player loop.
    /// </summary>
    public static class Device
    {
        /// <summary>
        /// Seconds of game time per frame.
        /// </summary>
        public const float Frame = 0.05f;

        public static void Open(string _dataPath)
        {
            Application.dataPath = _dataPath;
            if (System.Environment.GetEnvironmentVariable("CLASSROOM_TRACE") != null)
            {
                Application.logMessageReceived += (condition, stackTrace, type) =>
                {
                    if (type == LogType.Exception)
                    {
                        System.Console.WriteLine(stackTrace);
                    }
                };
            }
        }

        public static void Tick()
        {
            UnityEngine.StandIn.PlayerLoop.Tick(Frame);
        }

        public static void Close()
        {
            UnityEngine.StandIn.PlayerLoop.Reset();
            Assets.NetService.NetSDKManager.destroyNetworkThread();
        }

        /// <summary>
        /// This device's classroom settings: the shipped IEMConfig.xml with the given port and MAC,
        /// in the device's own Resources folder.
        /// </summary>
        public static void Settings(int _port, string _mac)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(System.AppContext.BaseDirectory, "Resources", XMLInterface.FileName));
            doc.DocumentElement.SelectSingleNode("Port").InnerText = _port.ToString();
            doc.DocumentElement.SelectSingleNode("MacAddress").InnerText = _mac;
            doc.Save(Path.Combine(Application.dataPath, "Resources", XMLInterface.FileName));
        }

        /// <summary>
        /// The teacher's address in this device's settings (the address a teacher listens on).
        /// </summary>
        public static void Address(string _ip)
        {
            string path = Path.Combine(Application.dataPath, "Resources", XMLInterface.FileName);
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            doc.DocumentElement.SelectSingleNode("IpAddress").InnerText = _ip;
            doc.Save(path);
        }

        /// <summary>
        /// The permission words this device's school set up (stored in its settings through
        /// JurisdictionOBRORIOTxT).
        /// </summary>
        public static void Permissions(long _word)
        {
            JurisdictionOBRORIOTxT.SaveJurisdiction(new long[] { _word });
        }

        /// <summary>
        /// The record folder (OBRORIO_Path.Save_*, a fixed folder of the tablet) in this device's
        /// folder.
        /// </summary>
        public static string RecordFolder()
        {
            string dir = Application.dataPath + "/Save/";
            OBRORIO.OBRORIO_Path.Save_EstimatePath = dir + "Estimate.txt";
            OBRORIO.OBRORIO_Path.Save_QuitInfoPath = dir + "QuitInfo.txt";
            return dir;
        }

        public static bool QuitRequested()
        {
            return UnityEngine.StandIn.PlayerLoop.QuitRequested;
        }

        public static string SettingsText()
        {
            return File.ReadAllText(Path.Combine(Application.dataPath, "Resources", XMLInterface.FileName));
        }
    }
}
