/*
 * Starts the client side of the network SDK and turns its connect, disconnect and login replies
 * into OBRORIO_Client state and events. OnInit chooses one of two start paths. In test mode it
 * sets the client ID from the PC MAC and waits for ClientUDP to report a server IP, then
 * OnTestStartClient connects. Otherwise it removes ClientUDP and connects at once, using ServerIP
 * or the configured address. Both paths register the same connect and disconnect handlers before
 * init(2), Update pumps the SDK every frame, and OBRORIO_access takes the server's login reply and
 * stores this client's host data.
 */
using System.Net.Sockets;
using Assets.NetService;
using Assets.Tool;
using OBRORIO.Attribute;
using DALMEVIA.Jurisdiction;

namespace OBRORIO.NetWork
{
    /// <summary>
    /// Client-side login service: starts the network client, registers for login data and reports
    /// online and offline changes to OBRORIO_Client listeners.
    /// </summary>
    public class OBRORIO_C_Login : OBRORIO_Service
    {
        #region 脚本字段
        [OBRORIO_Label("UDPID:", IsHide = false)]
        public string Netword;

        [OBRORIO_Label("服务端IP:", IsHide = false)]
        public string ServerIP;
        #endregion
        #region 脚本方法
        /// <summary>
        /// 初始化方法
        /// </summary>
        public void OnInit()
        {
            // In test mode the server address is not known yet, so connecting is deferred until
            // the ClientUDP event hands an IP to OnTestStartClient.
            if (OBRORIO_Utility.L_IsTest)
            {
                //使用PC的Mac地址作为标识
                Netword = ClientUDP.myNetwordID = OBRORIO_Utility.L_BuildPCMac;
                ClientUDP.MyEvent += OnTestStartClient;
            }
            else
            {
                // Outside test mode no UDP discovery is needed, so the ClientUDP component is
                // removed before connecting directly.
                if (GetComponent<ClientUDP>())
                    Destroy(GetComponent<ClientUDP>());
                //开始客户端
                OnStartClient();
            }
            // Registering under the login ID routes the data the server sends under
            // OBRORIO_UPGS_Login into OBRORIO_access below.
            OBRORIO_Register(OBRORIO_ID.OBRORIO_UPGS_Login, this);
        }
        private void OnStartClient()
        {
            // An inspector-set ServerIP takes precedence; only a null or empty value falls back to
            // the address from the XML configuration.
            if (string.IsNullOrEmpty(ServerIP))
            {
                ServerIP = XMLInterface.ins().ipAddress;
                UnityEngine.Debug.Log("服务端IP为空，读取配置IP");
            }
            // The IP is assigned and both handlers are registered before init(2) is called, the
            // same order OnTestStartClient uses.
            Assets.NetService.NetSDKManager.ip = ServerIP;
            Assets.NetService.NetSDKManager.RegistMyselfConnect((Assets.MessageLib.Message msg) => { OnClientOnLine(msg); });
            //客户端断开连接事件
            Assets.NetService.NetSDKManager.RegistMyselfDisConnect((Assets.MessageLib.Message msg) => { OnClientOffLine(msg); });
            Assets.NetService.NetSDKManager.init(2);
            UnityEngine.Debug.Log(OBRORIO_ID.OBRORIO_UPGS_Debug_Authority);
        }
        private void OnTestStartClient(string _ip)
        {
            ServerIP = _ip;
            Assets.NetService.NetSDKManager.ip = ServerIP;
            Assets.NetService.NetSDKManager.RegistMyselfConnect((Assets.MessageLib.Message msg) => { OnClientOnLine(msg); });
            //客户端断开连接事件
            Assets.NetService.NetSDKManager.RegistMyselfDisConnect((Assets.MessageLib.Message msg) => { OnClientOffLine(msg); });
            Assets.NetService.NetSDKManager.init(2);
            // Here ClientUDP is removed only after connecting, because its event has already
            // delivered the server IP.
            if (GetComponent<ClientUDP>())
            {
                Destroy(GetComponent<ClientUDP>());
            }
            UnityEngine.Debug.Log("开始启动客户端！,连接IP:" + ServerIP);
            UnityEngine.Debug.Log(OBRORIO_ID.OBRORIO_UPGS_Debug_Authority);
        }

        private void Update()
        {
            // Pumps the SDK once per frame for as long as this component is enabled.
            Assets.NetService.NetSDKManager.update();
        }
        #endregion
        #region 可重写方法
        /// <summary>
        /// 客户端接收到数据后 被激活
        /// </summary>
        /// <param name="_data">传进来的数据</param>
        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            //接受到服务端的HostInfo信息
            if (_data.CheckData(OBRORIO_ID.Data))
            {
                // The Data entry holds this client's host info as the server stored it, and it
                // replaces the local ClientInfo.Data.
                var HostInfo = _data.GetData(OBRORIO_ID.Data);
                OBRORIO_Client.ClientInfo.Data = HostInfo;
            }
            OBRORIO_Data serverData = null;
            if (_data.CheckData(OBRORIO_ID.OBRORIO_ID_ServerHostInfo))
                serverData = _data.GetData(OBRORIO_ID.OBRORIO_ID_ServerHostInfo);

            //激活客户端登入事件
            if (OBRORIO_Client.OnClientLogin != null)
                OBRORIO_Client.OnClientLogin();

            // serverInfo is built only for the log line below and is not kept anywhere.
            OBRORIO_ServerInfo serverInfo = new OBRORIO_ServerInfo(serverData);
            UnityEngine.Debug.Log("客户端信息:" + OBRORIO_Client.ClientInfo.Data.GetData());
            UnityEngine.Debug.Log("服务端信息:" + serverInfo.Data.GetData());

            return null;
        }
        /// <summary>
        /// 客户端登出
        /// </summary>
        /// <param name="_msg"></param>
        private void OnClientOffLine(Assets.MessageLib.Message _msg)
        {
            UnityEngine.Debug.Log("客户端断开连接！");

            // IsMonitor is cleared before listeners run, so OnClientOffLine handlers already see
            // the client as unmonitored.
            OBRORIO_Client.ClientInfo.IsMonitor = false;

            if (OBRORIO_Client.OnClientOffLine == null)
                return;

            OBRORIO_Client.OnClientOffLine();
        }

        /// <summary>
        /// 客户端登入
        /// </summary>
        /// <param name="_msg"></param>
        private void OnClientOnLine(Assets.MessageLib.Message _msg)
        {
            if (OBRORIO_Client.OnClientLogin != null)
                OBRORIO_Client.OnClientLogin();
            UnityEngine.Debug.Log("客户端连接成功！");
        }

        public void OnDestroy()
        {
            // Stops the SDK network thread when the component is destroyed, then records
            // Error_1006 in both the Unity console and IEM_Log.
            Assets.NetService.NetSDKManager.destroyNetworkThread();
            UnityEngine.Debug.Log(OBRORIO_ID.Error_1006);
            IEM_Log.Instance().Log(OBRORIO_ID.Error_1006);
        }
        #endregion
    }
}
