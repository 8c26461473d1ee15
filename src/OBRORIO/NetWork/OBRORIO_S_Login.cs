/*
 * Runs the server side of the network SDK. OnInit sets the server's UDP ID from the PC MAC,
 * registers the student connect and disconnect handlers, calls init(1) and loads the jurisdiction
 * list into JurisdictionManage. On connect, the session's IP and MAC go through
 * ServerInfo.UpdateTargetClient. A match fires OBRORIO_Server.OnClientLogin and receives its own
 * host data and the server's under OBRORIO_UPGS_Login, the keys OBRORIO_C_Login reads. On
 * disconnect the matching client is marked offline and OnClientOffLine fires, and Update pumps the
 * SDK every frame.
 */
using Assets.NetService;
using Assets.Tool;
using OBRORIO.Attribute;
using UnityEngine;
using DALMEVIA.Jurisdiction;
using System.Net.Sockets;

namespace OBRORIO.NetWork
{
    public class OBRORIO_S_Login : OBRORIO_OBRORIO
    {
        #region 脚本字段
        [OBRORIO_Label("UDPID:", IsHide = false)]
        public string NetwordID;
        #endregion
        #region 脚本方法
        /// <summary>
        /// 初始化方法
        /// </summary>
        public void OnInit()
        {
            ServerUDP.myNetwordID = NetwordID = OBRORIO_Utility.L_BuildPCMac;
            // ServerUDP is kept only in test mode; outside test mode the component is removed.
            if (!OBRORIO_Utility.L_IsTest)
            {
                if (GetComponent<ServerUDP>())
                    Destroy(GetComponent<ServerUDP>());
            }
            //开始服务端
            Assets.NetService.NetSDKManager.RegistStudentConnect((Assets.MessageLib.Message msg) => { OnClientLogin(msg); });
            Assets.NetService.NetSDKManager.RegistStudentDisConnect((Assets.MessageLib.Message msg) => { On_ClientOffLine(msg); });
            Assets.NetService.NetSDKManager.init(1);
            //服务端启动，加载权限已添加的客户端Mac地址
            long[] Jurisdiction = JurisdictionOBRORIOTxT.LoadJurisdiction();
            // Test mode always replaces the loaded list with a fixed value; the other fixed value
            // is used only outside test mode, when loading returned null.
            if (OBRORIO_Utility.L_IsTest)
            {
                Jurisdiction = new long[] { 0x1FFFF };
            }
            else if (Jurisdiction == null)
            {
                Jurisdiction = new long[] { 0x1C7 };
            }
            DALMEVIA.Jurisdiction.JurisdictionManage.instans.Init(Jurisdiction);
            Debug.Log("服务端初始化完成");
        }
        private void Update()
        {
            Assets.NetService.NetSDKManager.update();
        }
        #endregion
        #region 可重写方法
        /// <summary>
        /// 客户端登入时
        /// </summary>
        private void OnClientLogin(Assets.MessageLib.Message _msg)
        {
            OBRORIO_ClientInfo client = null;
            string ipAdress = null;
            string macAdress = null;
            ((LogickWeb.Session.StudentSession)_msg.session).addSendTimer();
            ipAdress = _msg.session.getIpAddress();
            macAdress = _msg.session.getMacAddress();
            client = new OBRORIO_ClientInfo();
            client.Mac = macAdress;
            client.IP = ipAdress;
            client.IsOnLine = true;
            // Only a client that UpdateTargetClient resolves is accepted. A null result ends the
            // login with a log line, with no event fired and no reply sent.
            OBRORIO_ClientInfo resClient = OBRORIO_Server.ServerInfo.UpdateTargetClient(client);
            if (resClient == null)
            {
                OBRORIO_OBRORIO.Log("未找到客户端:" + macAdress + "，登录失败");
                return;
            }
            //激活服务端客户端登入事件
            if (OBRORIO_Server.OnClientLogin != null)
                OBRORIO_Server.OnClientLogin(resClient);
            // The reply carries the client's own data under Data. UpdateScene runs before the
            // server's data is copied in under ServerHostInfo.
            OBRORIO_Data data = new OBRORIO_Data(OBRORIO_ID.Data, resClient.Data);
            OBRORIO_Server.ServerInfo.UpdateScene();
            data.SetData(OBRORIO_ID.OBRORIO_ID_ServerHostInfo, OBRORIO_Server.ServerInfo.Data);
            Debug.Log("服务端接收到客户端发来的IP:" + resClient.Data.GetData());
            OBRORIO_Server.SendToTargetClient(OBRORIO_ID.OBRORIO_UPGS_Login, resClient, data);
        }
        /// <summary>
        /// 客户端登出
        /// </summary>
        /// <param name="_msg"></param>
        private void On_ClientOffLine(Assets.MessageLib.Message _msg)
        {
            OBRORIO_ClientInfo client = null;
            string ipAdress = null;
            string macAdress = null;
            ipAdress = _msg.session.getIpAddress();
            macAdress = _msg.session.getMacAddress();
            client = new OBRORIO_ClientInfo();
            client.Mac = macAdress;
            client.IP = ipAdress;
            // The lookup is the same as at login, but with IsOnLine false. A miss is logged and no
            // offline event fires.
            client.IsOnLine = false;
                //更新登出的目标客户端
            client = OBRORIO_Server.ServerInfo.UpdateTargetClient(client);
            if (client == null)
            {
                OBRORIO_OBRORIO.Log("未找到客户端:" + macAdress + "，登出失败");
                return;
            }
            if (OBRORIO_Server.OnClientOffLine != null)
                OBRORIO_Server.OnClientOffLine(client);
            Debug.Log("服务端接收到客户端发来的IP:" +client.Data.GetData());
        }
        public void OnDestroy()
        {
            // Stops the SDK network thread when the server component is destroyed.
            Assets.NetService.NetSDKManager.destroyNetworkThread();
            Debug.Log("服务端网络线程已关闭");
        }
        #endregion
    }
}
