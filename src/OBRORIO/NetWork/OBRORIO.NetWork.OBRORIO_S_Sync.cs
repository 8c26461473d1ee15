/*
 * Server side of sync: while at least one client is online, it sends a sync message to all clients
 * every SendRate seconds, and also at once whenever OnPromptlySync is raised. Each message carries
 * ServerInfo.Data under _NetCode and, when the shared hooks produce something, scene data under
 * _NetSceneData. Replies that are not empty go to OnSync_Call. The event handler is added in Start
 * and removed in OnDestroy.
 */
using UnityEngine;

namespace OBRORIO.NetWork
{
    /// <summary>
    /// 同步
    /// </summary>
    public class OBRORIO_S_Sync : OBRORIO_OBRORIO
    {
        /// <summary>
        /// 计时器
        /// </summary>
        private float timer;

        private void Start()
        {
            //及时同步事件
            OBRORIO_Server.OnPromptlySync += SendAllSync;
        }

        private void Update()
        {
            // With nobody online the timer stops counting but keeps its value.
            if (OBRORIO_Server.ServerInfo.OnLineCount < 1)
                return;

            // Unscaled time keeps sync running when Time.timeScale is zero.
            timer += Time.unscaledDeltaTime;

            if (timer > OBRORIO_Server.SendRate)
            {
                SendAllSync();
                // Resetting to zero instead of subtracting SendRate lets the period run a little
                // long: with SendRate 0.1 and 0.03 s frames, a send happens after about 0.12 s.
                timer = 0;
            }
        }

        /// <summary>
        /// 发送全部数据同步
        /// </summary>
        private void SendAllSync()
        {
            if (OBRORIO_Server.ServerInfo.OnLineCount < 1)
                return;

            OBRORIO_Data localInfo = new OBRORIO_Data();

            if (OBRORIO_CSBase.OnSync != null)
            {
                // The server calls the same hooks the client uses but passes null, because it has
                // no incoming scene data.
                localInfo = OBRORIO_CSBase.OnSync(null);
            }

            if (localInfo == null)
            {
                localInfo = new OBRORIO_Data();
            }

            if (OBRORIO_CSBase.OnSyncData != null)
            {
                OBRORIO_CSBase.OnSyncData(null, ref localInfo);
            }

            // Empty data becomes null so SendSync leaves out the _NetSceneData key.
            if (localInfo.CheckIsNull() == true)
            {
                localInfo = null;
            }

            SendSync(localInfo);
        }

        /// <summary>
        /// 场景加载完成时.
        /// </summary>
        public void OnLevelWasLoaded(int level)
        {
            // Unity calls this after a scene loads; the server's scene record is updated only when
            // CheckScene allows it.
            if (OBRORIO_Kit.CheckScene() == true)
            {
                OBRORIO_Server.ServerInfo.UpdateScene();
            }
        }
        /// <summary>
        /// 发送同步消息
        /// </summary>
        /// <param name="_data"></param>
        private void SendSync(OBRORIO_Data _data)
        {
            OBRORIO_Data sendData = new OBRORIO_Data();

            if (_data != null)
            {
                sendData.SetData(OBRORIO_ID._NetSceneData, _data);
            }
            // _NetCode is always sent; the client's SyncServer reads it.
            sendData.SetData(OBRORIO_ID._NetCode, OBRORIO_Server.ServerInfo.Data);
            //可靠协议
            OBRORIO_Server.SendToClients(OBRORIO_Protocol.Sync, sendData, SendSync_Call);
        }
        /// <summary>
        /// 发送同步消息后
        /// </summary>
        /// <param name="_data"></param>
        private void SendSync_Call(OBRORIO_Data _data)
        {
            // Empty replies are dropped and not passed on to OnSync_Call.
            if (_data.CheckIsNull() == false)
            {
                if (OBRORIO_Server.OnSync_Call != null)
                {
                    OBRORIO_Server.OnSync_Call(_data);
                }
            }
        }

        private void OnDestroy()
        {
            OBRORIO_Server.OnPromptlySync -= SendAllSync;
        }
    }
}
