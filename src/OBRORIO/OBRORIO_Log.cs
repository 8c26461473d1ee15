using UnityEngine;

namespace OBRORIO
{
    /// <summary>
    /// OBRORIO's own log switch: OBRORIO_Utility.OnInit turns it on or off from the configuration.
    /// While it is off nothing is written.
    /// </summary>
    public static class OBRORIO_Log
    {
        private static bool isLog;

        public static void OnInit(bool _isLog)
        {
            isLog = _isLog;
        }

        public static void Log(string _info)
        {
            if (isLog)
            {
                Debug.Log(_info);
            }
        }

        public static void LogError(string _info)
        {
            if (isLog)
            {
                Debug.LogError(_info);
            }
        }
    }
}
