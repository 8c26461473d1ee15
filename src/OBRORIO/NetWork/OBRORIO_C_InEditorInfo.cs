/*
 * Wraps the shared client info for inspection and removes itself from its GameObject as soon as
 * Unity calls Start, so the component lasts only until the first frame of the scene it is in.
 */
using UnityEngine;

namespace OBRORIO.NetWork
{
    /// <summary>
    /// Editor view of the client's info; every property reads and writes OBRORIO_Client.ClientInfo
    /// directly.
    /// </summary>
    public class OBRORIO_C_InEditorInfo : OBRORIO_CS_InEditor
    {
        private OBRORIO_ClientInfo clientInfo = null; private OBRORIO_ClientInfo ClientInfo { get { if (clientInfo == null) clientInfo = OBRORIO_Client.ClientInfo; return clientInfo; } }
        public int ID { get { return OBRORIO_Client.ClientInfo.ID; } set { OBRORIO_Client.ClientInfo.ID = value; } }
        public string IP { get { return OBRORIO_Client.ClientInfo.IP; } set { OBRORIO_Client.ClientInfo.IP = value; } }
        public string Name { get { return OBRORIO_Client.ClientInfo.ClientName; } set { OBRORIO_Client.ClientInfo.ClientName = value; } }
        /// <summary>
        /// Exposes CurrentSceneMode under the name _SceneMode, and setting it changes the mode for
        /// every reader of the shared client info.
        /// </summary>
        public SceneMode _SceneMode { get { return OBRORIO_Client.ClientInfo.CurrentSceneMode; } set { OBRORIO_Client.ClientInfo.CurrentSceneMode = value; } }

        /// <summary>
        /// Runs before this component's first Update, so it never updates.
        /// </summary>
        private void Start() { Destroy(this); }
    }
}
