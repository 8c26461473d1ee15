/*
 * Server-side helper that asks one client for its thumbnails. It sends that client a message whose
 * _Type is "Photo" and passes the reply to the given callback. The other methods have empty
 * bodies.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

namespace OBRORIO.NetWork
{
    public class OBRORIO_S_Photo : MonoBehaviour
    {
        private void Start()
        {

        }

        private void Update()
        {

        }

        /// <summary>
        /// 发送请求查找客户端缩略图
        /// </summary>
        /// <param name="_info">目标客户端信息</param>
        /// <param name="_callback">返回事件</param>
        public void FindClientThumbs(OBRORIO_ClientInfo _info, Action<OBRORIO_Data> _callback)
        {
            OBRORIO_Data sendData = new OBRORIO_Data();
            sendData.SetString(OBRORIO_ID._Type, "Photo");
            // The reply is handed to _callback and is not kept here.
            OBRORIO_Server.SendToTargetClient(_info, sendData, _callback);
        }

        public void FindClientImage()
        {

        }
    }
}
