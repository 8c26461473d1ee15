/*
 * Client-side endpoint for exchanging OBRORIO_Data with a server through NetSDKManager. On Awake
 * the component registers itself with its base class under the client protocol and applies its
 * inspector send rate to the monitor. Incoming data reaches OBRORIO_access, where the obsolete
 * OnServerData handler builds a reply and OnReceiveData may then replace or edit it. Each static
 * SendToServer overload writes the ID and name from the shared static ClientInfo into the outgoing
 * data before sending, either with a reply handler or without one; two overloads use a given
 * protocol and two use the fixed login protocol.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace OBRORIO
{
    public class OBRORIO_Client : NetWork.OBRORIO_CSBase
    {
        #region 参数/事件

        /// <summary>
        /// 发送数据频率
        /// </summary>
        [Header("发送数据的频率<默认0.0f/秒>:")]
        public float sendRate = 0.0f;

        /// <summary>
        /// 下线回调
        /// </summary>
        public static Action OnClientOffLine;

        /// <summary>
        /// 上线回调
        /// </summary>
        public static Action OnClientLogin;


        /// <summary>
        /// 接受服务器返回数据
        /// </summary>
        [Obsolete("请使用最新事件:OnReceiveData")]
        public static Func<OBRORIO_Data, OBRORIO_Data> OnServerData;

        /// <summary>
        /// 监控回调
        /// </summary>
        [Obsolete("请使用最新事件:OnOpen_Monitor")]
        public static Action<OBRORIO_Data> OnMonitorEnter;
        /// <summary>
        /// 退出监控
        /// </summary>
        [Obsolete("请使用最新事件:OnClose_Monitor")]
        public static Action<OBRORIO_Data> OnMonitorExit;

        /// <summary>
        /// 监控操作派发
        /// </summary>
        public static OBRORIO.NetWork.OBRORIO_Action_Set OnUpdate_Monitor;

        /// <summary>
        /// 发送间隔
        /// </summary>
        public static float SendRate
        {
            // Write-only, and it forwards straight to the monitor's static rate, so the last
            // writer wins; Awake later overwrites it with the inspector value.
            set { NetWork.OBRORIO_C_Monitor.SendRate = value; }
        }

        /// <summary>
        /// 客户信息
        /// </summary>
        private static NetWork.OBRORIO_ClientInfo clientInfo = new NetWork.OBRORIO_ClientInfo();
        /// <summary>
        /// The field starts with an instance that has not had OnInit called; OnInit runs only when
        /// the property finds the field null, for example after ClientInfo has been set to null.
        /// </summary>
        public static NetWork.OBRORIO_ClientInfo ClientInfo
        {
            get
            {
                if (clientInfo == null)
                {
                    clientInfo = new NetWork.OBRORIO_ClientInfo();
                    clientInfo.OnInit();
                }
                return clientInfo;
            }
            set
            {
                clientInfo = value;
            }
        }


        /// <summary>
        /// 兼容rulebaseclient登陆获取ID
        /// 建议使用静态的IEL_Client.ClientInfo获取登陆信息
        /// </summary>
        public static Action<OBRORIO_Data> OnLoginSync;

        #endregion

        #region 流程

        /// <summary>
        /// 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Awake()
        {
            // Registers this instance with the base class under the client protocol key, which is
            // presumably how incoming data gets routed to OBRORIO_access.
            OBRORIO_Register(OBRORIO.NetWork.OBRORIO_Protocol.NW_Client, this);
            // Copies the inspector value into the monitor, replacing anything set earlier through
            // the static SendRate.
            NetWork.OBRORIO_C_Monitor.SendRate = sendRate;
        }

        /// <summary>
        /// Builds the reply for incoming data. The legacy handler runs first, then OnReceiveData
        /// gets the original data and the current reply by ref, so it can edit or swap it.
        /// </summary>
        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            OBRORIO_Data _result = new OBRORIO_Data(); ;
            if (OnServerData != null)
            {
                _result = OnServerData(_data);
            }
            // A legacy handler may return null; swapping in a fresh object means OnReceiveData
            // always receives a non-null reply.
            if (_result == null)
            {
                _result = new OBRORIO_Data();
            }
            if (NetWork.OBRORIO_CSBase.OnReceiveData != null)
            {
                NetWork.OBRORIO_CSBase.OnReceiveData(_data, ref _result);
            }
            // An empty reply becomes null, and in that case no ID or name is stamped on it.
            if (_result.CheckIsNull())
            {
                return null;
            }
            // Every non-empty reply carries this client's ID and name, in the same way as the
            // SendToServer overloads.
            _result.SetInt(NetWork.OBRORIO_Protocol.NW_ID, ClientInfo.ID);
            _result.SetString(NetWork.OBRORIO_Protocol.NW_Name, ClientInfo.ClientName);
            return _result;
        }


        #endregion

        #region 通讯

        /// <summary>
        /// 有回调的
        /// </summary>
        /// <param name="_Protocol"></param>
        /// <param name="_data"></param>
        /// <param name="_callback"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendToServer(string _Protocol, OBRORIO_Data _data, Action<OBRORIO_Data> _callback)
        {
            // With null data nothing is sent and the callback never runs.
            if (_data != null)
            {
                _data.SetInt(NetWork.OBRORIO_Protocol.NW_ID, ClientInfo.ID);
                _data.SetString(NetWork.OBRORIO_Protocol.NW_Name, ClientInfo.ClientName);
                // The reply lambda calls the callback only when one was given and the reply
                // parameter casts to true; the callback then receives that parameter wrapped in a
                // new OBRORIO_Data.
                Assets.NetService.NetSDKManager.SendToTeacherCall(_Protocol, _data.GetData(),
                (_msg) =>
                {
                    if (_callback != null && (bool)_msg.parameter)
                        _callback(new OBRORIO_Data(_msg.parameter));
                }
                );
            }
        }
        /// <summary>
        /// 无回调
        /// </summary>
        /// <param name="_Protocol"></param>
        /// <param name="_data"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendToServer(string _Protocol, OBRORIO_Data _data)
        {
            if (_data != null)
            {
                _data.SetInt(NetWork.OBRORIO_Protocol.NW_ID, ClientInfo.ID);
                _data.SetString(NetWork.OBRORIO_Protocol.NW_Name, ClientInfo.ClientName);
                // Sends without passing any reply handler, so the caller gets no response.
                Assets.NetService.NetSDKManager.SendToTeacherLet(_Protocol, _data.GetData());
            }
        }

        /// <summary>
        /// 旧的有回调登陆发包
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="_callback"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendToServer(OBRORIO_Data _data, Action<OBRORIO_Data> _callback)
        {
            if (_data != null)
            {
                _data.SetInt(NetWork.OBRORIO_Protocol.NW_ID, ClientInfo.ID);
                _data.SetString(NetWork.OBRORIO_Protocol.NW_Name, ClientInfo.ClientName);
                // Same as the protocol overload with a callback, but the protocol is always the
                // fixed device-login one.
                Assets.NetService.NetSDKManager.SendToTeacherCall(NetWork.OBRORIO_Protocol.P_设备登陆_, _data.GetData(),
                (_msg) =>
                {
                    if (_callback != null && (bool)_msg.parameter)
                        _callback(new OBRORIO_Data(_msg.parameter));
                }
                );
            }
        }
        /// <summary>
        /// 旧的无回调登陆发包
        /// </summary>
        /// <param name="_data"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendToServer(OBRORIO_Data _data)
        {
            if (_data != null)
            {
                _data.SetInt(NetWork.OBRORIO_Protocol.NW_ID, ClientInfo.ID);
                _data.SetString(NetWork.OBRORIO_Protocol.NW_Name, ClientInfo.ClientName);
                // Sends to the fixed login protocol with no reply handler.
                Assets.NetService.NetSDKManager.SendToTeacherLet(NetWork.OBRORIO_Protocol.P_设备登陆_, _data.GetData());
            }
        }
        #endregion
    }
}
