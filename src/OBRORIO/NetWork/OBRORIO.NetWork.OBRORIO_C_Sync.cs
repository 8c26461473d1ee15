/*
 * Client side of the Sync protocol: once TimeSync seconds have passed since Start, it answers sync
 * messages from the server. A message may carry server state under _NetCode, which SyncServer
 * copies into the shared ClientInfo and may turn into a scene load. It may also carry scene data
 * under _NetSceneData, which goes to the OnSync and OnSyncData hooks to build the reply.
 * ClientLoadScene depends on the scene manager found among the parents in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace OBRORIO.NetWork
{
    /// <summary>
    /// 同步服务器数据
    /// </summary>
    public class OBRORIO_C_Sync : OBRORIO_Service
    {
        /// <summary>
        /// 同步时间
        /// 默认:等待到指定时间后开始同步数据
        /// </summary>
        [Header("默认:等待到指定时间后开始同步数据!")]
        public float TimeSync;
        /// <summary>
        /// 场景管理
        /// </summary>
        private OBRORIO_SceneManager obrorio_SceneManager;
        /// <summary>
        /// 开始同步
        /// </summary>
        private bool IsStartSync = false;

        private void Start()
        {
            // Until this coroutine ends, OBRORIO_access returns null, so messages in the first
            // TimeSync seconds are dropped unanswered.
            StartCoroutine(WaitTimeInit());

            //场景管理
            obrorio_SceneManager = OBRORIO_Kit.FindParent<OBRORIO_SceneManager>(this.gameObject);

            OBRORIO_Register(OBRORIO_Protocol.Sync, this);//同步
        }

        /// <summary>
        /// 等待到指定时间后开始同步数据
        /// </summary>
        private IEnumerator WaitTimeInit()
        {
            yield return new WaitForSeconds(TimeSync);
            IsStartSync = true;
        }

        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            if (IsStartSync == false)
            {
                return null;
            }

            // The reply starts as empty data so later steps can add to it; if nothing is added it
            // is turned into null at the end.
            OBRORIO_Data returnData = new OBRORIO_Data();
            if (_data != null)
            {
                if (_data.CheckData(OBRORIO_ID._NetCode) == true)
                {
                    OBRORIO_Data _netCode = _data.GetData(OBRORIO_ID._NetCode);

                    // Server state is applied before the scene hooks run, so they already see the
                    // updated ClientInfo.
                    SyncServer(_netCode);
                }
                if (_data.CheckData(OBRORIO_ID._NetSceneData) == true)
                {
                    OBRORIO_Data sceneInfo = _data.GetData(OBRORIO_ID._NetSceneData);

                    if (OBRORIO_CSBase.OnSync != null)
                    {
                        // OnSync replaces the whole reply, and what it returns may be null.
                        returnData = OBRORIO_CSBase.OnSync(sceneInfo);
                    }
                }
                if (_data.CheckData(OBRORIO_ID._NetSceneData) == true)
                {
                    OBRORIO_Data localInfo = _data.GetData(OBRORIO_ID._NetSceneData);

                    // A null result from OnSync is replaced here, so OnSyncData always gets an
                    // object to fill by ref.
                    if (returnData == null)
                    {
                        returnData = new OBRORIO_Data();
                    }
                    // OnSyncData may change the reply in place or swap in a new object through the
                    // ref parameter.
                    if (OBRORIO_CSBase.OnSyncData != null)
                    {
                        //更新数据
                        OBRORIO_CSBase.OnSyncData(localInfo, ref returnData);
                    }
                }
            }

            // An empty reply, including the case of a null incoming message, goes back as null,
            // the same as a message that arrives before sync starts.
            if (returnData.CheckIsNull() == true)
            {
                returnData = null;
            }

            return returnData;
        }

        private void SyncServer(OBRORIO_Data serverInfo)
        {
            // Each field is applied only when the server sent it; a missing key keeps the client's
            // earlier value.
            if (serverInfo.CheckData(OBRORIO_Protocol.Sync_IsBlankScreen) == true)
            {
                OBRORIO_Client.ClientInfo.IsBlankScreen = serverInfo.GetBool(OBRORIO_Protocol.Sync_IsBlankScreen, true);
            }
            if (serverInfo.CheckData(OBRORIO_Protocol.Sync_IsScreenshot) == true)
            {
                OBRORIO_Client.ClientInfo.IsScreenshot = serverInfo.GetBool(OBRORIO_Protocol.Sync_IsScreenshot, true);
            }
            // If no monitored MAC is sent, monitoring is switched off.
            if (serverInfo.CheckData(OBRORIO_Protocol.Sync_CurMMac) == true)
            {
                OBRORIO_Client.ClientInfo.CurMMac = serverInfo.GetString(OBRORIO_Protocol.Sync_CurMMac, false);
            }
            else if (OBRORIO_Client.ClientInfo.IsMonitor == true)
            {
                OBRORIO_Client.ClientInfo.IsMonitor = false;
            }
            if (serverInfo.CheckData(OBRORIO_Protocol.Sync_SceneMode) == true)
            {
                // The integer from the server is cast straight to SceneMode.
                OBRORIO_Client.ClientInfo.CurrentSceneMode = (SceneMode)serverInfo.GetInt(OBRORIO_Protocol.Sync_SceneMode);
            }
            // The teacher's scene and its reload count are followed last, after the flags above.
            if (serverInfo.CheckData(OBRORIO_Protocol.Sync_Scene) == true)
            {
                ClientLoadScene(serverInfo.GetString(OBRORIO_Protocol.Sync_Scene, false), serverInfo.GetInt(OBRORIO_Protocol.Sync_SameSceneLoadCount));
            }
        }

        //客户端加载场景
        private void ClientLoadScene(string _sceneName, int _sameSceneLoadCount)
        {
            // The three checks below are separate ifs, so one call can start more than one load
            // when the Kit checks overlap.
            if (OBRORIO_Kit.CheckCanLoadScene(_sceneName) == true)
            {
                OBRORIO_Client.ClientInfo.IsMonitor = false;
                // The count is stored before loading, so a later message with the same count does
                // not reload the scene again.
                OBRORIO_Client.ClientInfo.SameSceneLoadCount = _sameSceneLoadCount;
                obrorio_SceneManager.OBRORIO_Load_Scene(_sceneName);
            }
            //相同场景
            if (OBRORIO_Kit.CheckSameScene(_sceneName) == true)
            {
                // Example: the stored count is 2 and the server sends 3, so the count becomes 3
                // and the current scene reloads; a later message with 3 changes nothing.
                if (OBRORIO_Client.ClientInfo.SameSceneLoadCount.Equals(_sameSceneLoadCount) == false)
                {
                    OBRORIO_Client.ClientInfo.SameSceneLoadCount = _sameSceneLoadCount;
                    obrorio_SceneManager.OBRORIO_Load_Scene(_sceneName);
                }
            }

            if (OBRORIO_Kit.CheckIsLoadLoading(_sceneName) == true)
            {
                OBRORIO_Client.ClientInfo.IsMonitor = false;
                OBRORIO_Client.ClientInfo.SameSceneLoadCount = _sameSceneLoadCount;
                // This loads the _Loading scene, not _sceneName.
                obrorio_SceneManager.OBRORIO_Load_Scene(OBRORIO_ID._Loading);
            }
        }
    }
}
