using UnityEngine;

namespace Assets.Tool
{
    /// <summary>
    /// The classroom SDK's log: lines go to the Unity log with an "[IEM]" prefix.
    /// </summary>
    public class IEM_Log
    {
        private static IEM_Log instance;

        public static IEM_Log Instance()
        {
            if (instance == null)
            {
                instance = new IEM_Log();
            }
            return instance;
        }

        public void Log(string _info)
        {
            Debug.Log("[IEM] " + _info);
        }
    }
}
