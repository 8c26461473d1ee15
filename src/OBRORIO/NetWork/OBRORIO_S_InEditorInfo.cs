/*
 * Exposes read-through views of the server's info, returning -1, null or SceneMode.Freedom while
 * no server info is available. Writes to the scene mode are dropped in that case, and the
 * component removes itself in Start.
 */
using OBRORIO.NetWork;
using UnityEngine;

namespace OBRORIO.NetWork
{
    public class OBRORIO_S_InEditorInfo : OBRORIO_CS_InEditor
    {
        private OBRORIO_ServerInfo serverInfo;
        /// <summary>
        /// Caches OBRORIO_Server.ServerInfo once it is non-null; while it is still null, each
        /// access retries the lookup.
        /// </summary>
        private OBRORIO_ServerInfo ServerInfo
        {
            get
            {
                if (serverInfo == null)
                    serverInfo = OBRORIO_Server.ServerInfo;
                return serverInfo;
            }
        }

        public int OnLineCount => ServerInfo != null ? ServerInfo.OnLineCount : -1;

        public int OffLineCount => ServerInfo != null ? ServerInfo.OffLineCount : -1;

        public string LessonName => ServerInfo != null ? ServerInfo.LessonName : null;

        public string TeacherName => ServerInfo != null ? ServerInfo.TeacherName : null;

        public string GradeName => ServerInfo != null ? ServerInfo.GradeName : null;

        public string ClassName => ServerInfo != null ? ServerInfo.ClassName : null;

        /// <summary>
        /// ClientName is read only when CurrentMonitor tests true, otherwise null is returned.
        /// </summary>
        public string CurMonitor => ServerInfo != null && ServerInfo.CurrentMonitor ? ServerInfo.CurrentMonitor.ClientInfo.ClientName : null;

        public SceneMode _SceneMode
        {
            get
            {
                return ServerInfo != null ? ServerInfo.CurrentSceneMode : SceneMode.Freedom;
            }
            set
            {
                if (ServerInfo != null)
                    ServerInfo.CurrentSceneMode = value;
            }
        }

        private void Start()
        {
            // Removes this component, not its GameObject.
            Destroy(this);
        }
    }
}
