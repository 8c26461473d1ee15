/*
 * Acts as the server-side hub of a classroom network. A single scene component registers itself in
 * Awake, and its static members let any code send data through NetSDKManager either to one student
 * client by IP or to all clients, with or without a reply callback. Incoming client packages reach
 * OBRORIO_access, which runs the legacy OnClientData handler and then OnReceiveData to build the
 * reply. Static properties forward the inspector-set sync rates to the scene instance, found
 * lazily. Helpers read teacher, grade, class and lesson names from XMLInterface and build client
 * info dictionaries from DataManager's student records.
 */
using Assets.NetService;
using Data;
using OBRORIO.NetWork;
using OBRORIO.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OBRORIO
{
    public class OBRORIO_Server : OBRORIO_CSBase
    {
        /// <summary>
        /// The rate fields are serialized, so they are set in the inspector on the scene instance.
        /// The static properties below read and write them through Ins, so the values live on that
        /// object rather than in static storage.
        /// </summary>
        [Header("持续同步数据的频率<默认0.0f/秒>:")]
        [SerializeField]
        private float sendRate;
        [Header("当客户端登录时,指定同步数据的频率")]
        [SerializeField]
        private float loginSync_SendRate;
        [Header("当客户端登录时,指定同步数据的时长")]
        [SerializeField]
        private float loginSync_Duration;
        /// <summary>
        /// 持续同步数据的频率<默认0.0f/秒>
        /// </summary>
        public static float SendRate
        {
            get
            {
                return Ins.sendRate;
            }
            set
            {
                Ins.sendRate = value;
            }
        }
        /// <summary>
        /// 当客户端登录时,指定同步数据的频率
        /// </summary>
        public static float LoginSync_SendRate
        {
            get
            {
                return Ins.loginSync_SendRate;
            }
            set
            {
                Ins.loginSync_SendRate = value;
            }
        }
        /// <summary>
        /// 当客户端登录时,指定同步数据的时长
        /// </summary>
        public static float LoginSync_Duration
        {
            get
            {
                return Ins.loginSync_Duration;
            }
            set
            {
                Ins.loginSync_Duration = value;
            }
        }

        /// <summary>
        /// Action<OBRORIO_ClientInfo>
        /// 客户端初次登录 通知服务端
        /// </summary>
        public static Action<OBRORIO_ClientInfo> OnClientLogin;
        /// <summary>
        /// Action<OBRORIO_ClientInfo>
        /// 客户端离线 通知服务端
        /// </summary>    
        public static Action<OBRORIO_ClientInfo> OnClientOffLine;
        /// <summary>
        /// Func<OBRORIO_Data, OBRORIO_Data>
        /// 接收客户端数据 返回数据给客户端
        /// </summary>
        [Obsolete("请使用最新事件:OnReceiveData")]
        public static Func<OBRORIO_Data, OBRORIO_Data> OnClientData;
        /// <summary>
        /// Action 接收客户端 设置学生端黑屏请求
        /// </summary>
        [Obsolete("请使用最新事件:OnOpen_BlankScreen,OnClose_BlankScreen")]
        public static Action OnBlankScreen; //接收客户端 设置学生端黑屏请求
        /// <summary>
        /// Action<OBRORIO_ClientInfo>
        /// 学生发起监听的请求
        /// </summary>    
        [Obsolete("请使用最新事件:OnOpen_Monitor")]
        public static Action<OBRORIO_ClientInfo> OnMonitorEnter;
        /// <summary>
        /// Action<OBRORIO_Data>
        /// 监听UI刷新信息 传入更新的数据包
        /// </summary>   
        public static Action<OBRORIO_Data> OnUpdate_Monitor;
        /// <summary>
        /// Action<OBRORIO_ClientInfo>
        /// 学生发起关闭监听的请求
        /// </summary>    
        [Obsolete("请使用最新事件:OnClose_Monitor")]
        public static Action<OBRORIO_ClientInfo> OnMonitorExit;
        /// <summary>
        /// Action<OBRORIO_Data>
        /// 持续同步数据的回调
        /// </summary>    
        public static Action<OBRORIO_Data> OnSync_Call;
        /// <summary>
        /// Action
        /// 即时同步数据的回调
        /// </summary>   
        public static Action OnPromptlySync;
        /// <summary>
        /// OBRORIO_Action_Set
        /// 当客户端登录时,指定参数,实时发送数据
        /// </summary>  
        public static OBRORIO_Action_Set OnLoginSync;

        /// <summary>
        /// Backing field for ServerInfo. It stays null until the first read, and assigning null
        /// makes the next read build and initialise a fresh instance.
        /// </summary>
        private static OBRORIO_ServerInfo serverInfo;
        /// <summary>
        /// 获取服务端相关信息类
        /// </summary>
        public static OBRORIO_ServerInfo ServerInfo
        {
            get
            {
                if (null == serverInfo)
                {
                    serverInfo = new OBRORIO_ServerInfo();
                    // OnInit is reached through the property after the field is assigned, so the
                    // getter's null check already fails and the call does not recurse. It runs
                    // once for each instance the getter creates.
                    ServerInfo.OnInit();
                }
                return serverInfo;
            }
            set
            {
                serverInfo = value;
            }
        }

        /// <summary>
        /// 获取UIManager
        /// </summary>
        public static OBRORIO_UIManager UIManager => OBRORIO_UIManager.Ins;

        /// <summary>
        /// Cached scene instance used by the static rate properties.
        /// </summary>
        private static OBRORIO_Server ins;

        private static OBRORIO_Server Ins
        {
            get
            {
                if (ins == null)
                {
                    // Finds the scene instance on first use and caches it; when no OBRORIO_Server
                    // exists in the scene this stays null and the static rate properties throw
                    // NullReferenceException. The lookup repeats on each access until one is
                    // found.
                    ins = FindObjectOfType<OBRORIO_Server>();
                }
                return ins;
            }
        }
        private void Awake()
        {
            // Registers this component with the base class under a fixed name in Awake, which
            // Unity calls when the object is loaded.
            OBRORIO_Register("OBRORIO_Server_Register_Name", this);
        }

        /// <summary>
        /// 实现接收客户端数据
        /// </summary>
        /// <param name="_data"></param>
        /// <returns></returns>
        protected override OBRORIO_Data OBRORIO_access(OBRORIO_Data _data)
        {
            // Starts from an empty package so the handlers always have a non-null reply to fill.
            // The legacy OnClientData result replaces it, and a null result from that handler is
            // turned back into an empty package.
            OBRORIO_Data data = new OBRORIO_Data();
            //原来版本的兼容包
            if (OnClientData != null)
            {
                data = OnClientData.Invoke(_data);
            }
            if (data == null)
            {
                data = new OBRORIO_Data();
            }
            // OnReceiveData gets the incoming package and the reply by ref, so a handler may fill
            // the reply or swap it out after the legacy handler has run.
            OnReceiveData?.Invoke(_data, ref data);
            // A reply that CheckIsNull judges empty is returned as null instead of as an empty
            // package.
            if (data.CheckIsNull())
            {
                data = null;
            }
            return data;
        }

        #region 调用
        /// <summary>
        /// 向指定客户端发送数据
        /// 需要回调
        /// </summary>
        /// <param name="_Protocol"></param>
        /// <param name="_info"></param>
        /// <param name="_data"></param>
        /// <param name="_callback"></param>
        public static void SendToTargetClient(string _Protocol, OBRORIO_ClientInfo _info, OBRORIO_Data _data, Action<OBRORIO_Data> _callback)
        {
            // A null package sends nothing, and the callback is then never called; every send
            // overload below follows the same rule.
            if (null != _data)
            {
                NetSDKManager.SendToStudentCall(_Protocol, _data.GetData(), _info.IP, (_msg) =>
                {
                    // The callback runs only when the reply's parameter unboxes to true. It then
                    // receives that same parameter wrapped in a new OBRORIO_Data.
                    if (_callback != null && (bool)_msg.parameter == true)
                    {
                        _callback(new OBRORIO_Data(_msg.parameter));
                    }
                });
            }
        }
        /// <summary>
        /// 向指定客户端发送数据
        /// 不需要回调
        /// </summary>
        /// <param name="_Protocol"></param>
        /// <param name="_info"></param>
        /// <param name="_data"></param>
        public static void SendToTargetClient(string _Protocol, OBRORIO_ClientInfo _info, OBRORIO_Data _data)
        {
            if (null != _data)
            {
                // Sends without a reply handler, addressing the student by the IP field of the
                // client info.
                NetSDKManager.SendToStudentLet(_Protocol, _data.GetData(), _info.IP);
            }
        }
        /// <summary>
        /// 向指定客户端发送数据
        /// 需要回调
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_data"></param>
        /// <param name="_callback"></param>
        public static void SendToTargetClient(OBRORIO_ClientInfo _info, OBRORIO_Data _data, Action<OBRORIO_Data> _callback)
        {
            if (null != _data)
            {
                // Overloads without a protocol name all use the fixed protocol "OBRORIOServer".
                NetSDKManager.SendToStudentCall("OBRORIO" + "Server", _data.GetData(), _info.IP, (_msg) =>
                {
                    if (_callback != null && (bool)_msg.parameter == true)
                    {
                        _callback(new OBRORIO_Data(_msg.parameter));
                    }
                });
            }
        }
        /// <summary>
        /// 向指定客户端发送数据
        /// 不需要回调
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="_data"></param>
        public static void SendToTargetClient(OBRORIO_ClientInfo _info, OBRORIO_Data _data)
        {
            if (null != _data)
            {
                NetSDKManager.SendToStudentLet("OBRORIO" + "Server", _data.GetData(), _info.IP);
            }
        }
        /// <summary>
        /// 向所有其余客户端发送数据
        /// 需要回调
        /// </summary>
        /// <param name="_Protocol"></param>
        /// <param name="_data"></param>
        /// <param name="_callback">回调函数</param>
        public static void SendToClients(string _Protocol, OBRORIO_Data _data, Action<OBRORIO_Data> _callback)
        {
            if (null != _data)
            {
                // Broadcasts under the given protocol instead of targeting one IP, and filters
                // replies the same way as the single-client overloads.
                NetSDKManager.SendToAllStudentCall(_Protocol, _data.GetData(), (_msg) =>
                {
                    if (_callback != null && (bool)_msg.parameter == true)
                    {
                        _callback(new OBRORIO_Data(_msg.parameter));
                    }
                });
            }
        }
        /// <summary>
        /// 向所有其余客户端发送数据
        /// 不需要回调
        /// </summary>
        /// <param name="_Protocol"></param>
        /// <param name="_data"></param>
        public static void SendToClients(string _Protocol, OBRORIO_Data _data)
        {
            if (null != _data)
            {
                NetSDKManager.SendToAllStudentLet(_Protocol, _data.GetData());
            }
        }
        /// <summary>
        /// 向所有客户端发送数据
        /// 需要回调
        /// </summary>
        /// <param name="_data"></param>
        /// <param name="_callback"></param>
        public static void SendToClients(OBRORIO_Data _data, Action<OBRORIO_Data> _callback)
        {
            if (null != _data)
            {
                NetSDKManager.SendToAllStudentCall("OBRORIO" + "Server", _data.GetData(), (_msg) =>
                {
                    if (_callback != null && (bool)_msg.parameter == true)
                    {
                        _callback(new OBRORIO_Data(_msg.parameter));
                    }
                });
            }
        }
        /// <summary>
        /// 向所有客户端发送数据
        /// 不需要回调
        /// </summary>
        /// <param name="_data"></param>
        public static void SendToClients(OBRORIO_Data _data)
        {
            if (null != _data)
            {
                NetSDKManager.SendToAllStudentLet("OBRORIO" + "Server", _data.GetData());
            }
        }
        /// <summary>
        /// 即时同步数据
        /// </summary>
        public static void SendSync()
        {
            // Raises OnPromptlySync synchronously on the caller's thread; with no subscribers it
            // does nothing.
            if (OnPromptlySync != null)
            {
                OnPromptlySync();
            }
        }

        #endregion

        #region 获取信息

        /// <summary>
        /// 获得课堂登录的老师账号
        /// </summary>
        /// <returns></returns>
        public static string GetTeacherName()
        {
            // Each of these getters returns an empty string when XMLInterface has no instance, and
            // otherwise queries that instance a second time for the value.
            if (XMLInterface.ins() == null)
            {
                return string.Empty;
            }
            else
            {
                return XMLInterface.ins().getUserName();
            }
        }
        /// <summary>
        /// 获取年级名
        /// </summary>
        /// <returns></returns>
        public static string GetGridName()
        {
            if (XMLInterface.ins() == null)
            {
                return string.Empty;
            }
            else
            {
                return XMLInterface.ins().getGradeName();
            }
        }
        /// <summary>
        /// 获取班级名字
        /// </summary>
        /// <returns></returns>
        public static string GetClassName()
        {
            if (XMLInterface.ins() == null)
            {
                return string.Empty;
            }
            else
            {
                return XMLInterface.ins().getClassName();
            }
        }

        /// <summary>
        /// 获取课堂名字
        /// </summary>
        /// <returns></returns>
        public static string GetLessonName()
        {
            if (XMLInterface.ins() == null)
            {
                return string.Empty;
            }
            else
            {
                return XMLInterface.ins().getLessonName();
            }
        }
        /// <summary>
        /// 获取班级所有学生信息
        /// </summary>
        /// <returns></returns>      
        public static Dictionary<int, OBRORIO_ClientInfo> GetClassStudents()
        {
            // Comes straight from DataManager; the entries are read by integer key in the loop
            // below.
            Dictionary<int, StudentBean> classes = DataManager.getInstance().GetClassStudents();
            Dictionary<int, OBRORIO_ClientInfo> clientInfos = new Dictionary<int, OBRORIO_ClientInfo>();
            if (classes.ContainsKey(0))
            {
                Debug.Log(clientInfos.Count);
            }
            // Reads keys 1 through Count, so the records must be keyed consecutively from 1, and a
            // missing key in that range throws KeyNotFoundException. For three students keyed 1, 2
            // and 3, the result holds keys 1, 2 and 3, each with the matching student's info.
            for (int i = 1; i < classes.Count + 1; i++)
            {
                // Only ID, grade, class and student name are copied, and Mac and IP are not set
                // here.
                OBRORIO_ClientInfo info = new OBRORIO_ClientInfo();
                info.ID = classes[i].getStudentNo();
                info.GradeName = classes[i].getGradeName();
                info.ClassName = classes[i].getClassName();
                info.ClientName = classes[i].getStudentName();
                clientInfos.Add(i, info);
            }
            return clientInfos;
        }
        /// <summary>
        /// 获取所有客户端Mac地址信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, OBRORIO_ClientInfo> GetAllClient()
        {
            Dictionary<int, OBRORIO_ClientInfo> clientInfos = new Dictionary<int, OBRORIO_ClientInfo>();
            // Returns null rather than an empty dictionary when there are no records, so callers
            // must check for null before using the result.
            if (null == DataManager.getInstance().GetAllStudents())
            {
                Debug.Log("无记录");
                return null;
            }
            // Reads keys 1 through Count, as GetClassStudents does, and each result keeps the same
            // key as its source record. GetAllStudents is fetched again for every use.
            for (int i = 1; i <= DataManager.getInstance().GetAllStudents().Count; i++)
            {
                OBRORIO_ClientInfo info = new OBRORIO_ClientInfo();
                info.Mac = DataManager.getInstance().GetAllStudents()[i].getMac();
                info.StudentNo = DataManager.getInstance().GetAllStudents()[i].getStudentEndNo();
                // The record's own student number becomes the ID that FindStudent matches against
                // a class record's student number.
                info.ID = info.StudentNo;
                StudentBean student = FindStudent(info.ID);
                if (null != student)
                {
                    info.ClassName = student.getClassName();
                    info.ClientName = student.getStudentName();
                    info.GradeName = student.getGradeName();
                }
                else
                {
                    // A record with no matching class student gets the placeholder name 未知, and
                    // its class and grade are left unset.
                    info.ClientName = "未知";
                }
                clientInfos.Add(i, info);
            }
            return clientInfos;
        }

        /// <summary>
        /// 查找班级一个学生
        /// </summary>
        /// <returns></returns>
        public static StudentBean FindStudent(int _StudentNo)
        {
            // Scans keys 1 through Count in order and returns the first record whose student
            // number equals the argument. It returns null when the class list is null or nothing
            // matches.
            Dictionary<int, StudentBean> Classes = DataManager.getInstance().GetClassStudents();
            if (null == Classes) return null;
            for (int i = 1; i <= Classes.Count; i++)
            {
                if (_StudentNo.Equals(Classes[i].getStudentNo()))
                {
                    return Classes[i];
                }
            }
            return null;
        }
        #endregion

        #region 局域网条件作业模块
        /// <summary>
        /// 寻找缩略图
        /// </summary>
        /// <param name="_studentIp"></param>
        /// <param name="_isFinishCall"></param>
        public static void StartLoadThumbs(string _studentIp, Action<OBRORIO_Data> _isFinishCall)
        {
            // Forwards the request for that student IP to NetSDKManager and wraps the raw reply
            // parameter in OBRORIO_Data before calling back. With no callback, the reply is
            // dropped.
            NetSDKManager.GetThumbnailList(_studentIp, (_msg) =>
            {
                if (_isFinishCall != null)
                {
                    _isFinishCall(new OBRORIO_Data(_msg.parameter));
                }
            });
        }
        /// <summary>
        /// 寻找图片
        /// </summary>
        /// <param name="_studentIp"></param>
        /// <param name="_name"></param>
        /// <param name="_isFinishCall"></param>
        public static void StartLoadImage(string _studentIp, string _name, Action<string, string, bool> _isFinishCall)
        {
            // Each field falls back to a default when the reply lacks it: an empty path, an empty
            // name and isSucceed false. A reply with none of them therefore reports failure with
            // empty strings.
            NetSDKManager.GetImage(_studentIp, _name, (_msg) =>
            {
                if (_isFinishCall != null)
                {
                    // The try block also covers the callback itself, so an exception thrown by the
                    // caller's handler is logged rather than escaping the SDK's reply handler.
                    try
                    {
                        OBRORIO_Data data = new OBRORIO_Data(_msg.parameter);
                        string path = "";
                        if (data.CheckData("path"))
                        {
                            path = data.GetString("path");
                        }
                        string name = "";
                        if (data.CheckData("name"))
                        {
                            name = data.GetString("name");
                        }
                        bool isSucceed = false;
                        if (data.CheckData("isSucceed"))
                        {
                            isSucceed = data.GetBool("isSucceed");
                        }
                        _isFinishCall(path, name, isSucceed);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e);
                    }
                }
            });

        }
        #endregion
    }
}
