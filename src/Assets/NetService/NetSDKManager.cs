using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Assets.MessageLib;
using LogickWeb.Session;
using UnityEngine;

namespace Assets.NetService
{
    /// <summary>
    /// Classroom transport over TCP. init(1): the teacher listens on the address and port of the
    /// settings (XMLInterface). init(2): a student connects to ip (and the settings' port),
    /// introduces itself with its MAC and reconnects when the link drops.
    /// Messages go under a key to the receiver registered for it (registCall); a "Call" waits for
    /// the receiver's reply and hands it to the callback, a "Let" does not. Everything received
    /// (messages, replies, connects and disconnects) runs on the main loop, in update().
    /// </summary>
    public static class NetSDKManager
    {
        private const int Teacher = 1;
        private const int Student = 2;

        /// <summary>
        /// Seconds a student waits before trying to connect again.
        /// </summary>
        private const int RetrySeconds = 1;

        private static string serverIp;
        private static int role;
        private static volatile bool running;
        private static bool debug;

        private static readonly Dictionary<string, ServiceCall> calls = new Dictionary<string, ServiceCall>();
        private static readonly Dictionary<long, Action<Message>> waiting = new Dictionary<long, Action<Message>>();
        private static readonly ConcurrentQueue<Action> received = new ConcurrentQueue<Action>();
        private static readonly List<StudentSession> students = new List<StudentSession>();
        private static long nextId;

        private static Action<Message> studentConnect;
        private static Action<Message> studentDisConnect;
        private static Action<Message> myselfConnect;
        private static Action<Message> myselfDisConnect;

        private static TcpListener listener;
        private static StudentSession teacher;
        private static Thread networkThread;

        /// <summary>
        /// The teacher's address a student connects to.
        /// </summary>
        public static string ip
        {
            get { return serverIp; }
            set { serverIp = value; }
        }

        #region 启动与关闭

        /// <summary>
        /// 1: start as the teacher; 2: start as a student. A second init without
        /// destroyNetworkThread in between is ignored.
        /// </summary>
        public static void init(int _type)
        {
            if (running)
            {
                return;
            }
            XMLInterface settings = XMLInterface.ins();
            if (settings == null)
            {
                Debug.LogError("NetSDKManager: no classroom settings");
                return;
            }
            role = _type;
            running = true;
            switch (_type)
            {
                case Teacher:
                    listener = new TcpListener(IPAddress.Parse(settings.ipAddress), settings.port);
                    listener.Start();
                    networkThread = new Thread(() => AcceptLoop(listener));
                    break;
                case Student:
                    string address = serverIp;
                    int port = settings.port;
                    string mac = settings.macAddress;
                    networkThread = new Thread(() => ConnectLoop(address, port, mac));
                    break;
                default:
                    running = false;
                    role = 0;
                    return;
            }
            networkThread.IsBackground = true;
            networkThread.Start();
            Log("init " + _type);
        }

        /// <summary>
        /// Closes every connection and stops the network thread. Registrations are dropped too.
        /// </summary>
        public static void destroyNetworkThread()
        {
            running = false;
            if (listener != null)
            {
                listener.Stop();
                listener = null;
            }
            lock (students)
            {
                foreach (StudentSession session in students)
                {
                    session.Close();
                }
                students.Clear();
            }
            if (teacher != null)
            {
                teacher.Close();
                teacher = null;
            }
            lock (waiting)
            {
                waiting.Clear();
            }
            calls.Clear();
            studentConnect = null;
            studentDisConnect = null;
            myselfConnect = null;
            myselfDisConnect = null;
            Action dropped;
            while (received.TryDequeue(out dropped))
            {
            }
            role = 0;
            networkThread = null;
        }

        public static void SetDebugerStatus(bool _status)
        {
            debug = _status;
        }

        public static bool GetDebugrStatus()
        {
            return debug;
        }

        #endregion

        #region 注册

        /// <summary>
        /// Messages sent under _key go to _call; a later registration for the same key replaces it.
        /// </summary>
        public static void registCall(string _key, ServiceCall _call)
        {
            calls[_key] = _call;
        }

        /// <summary>Teacher: a student has connected and introduced itself.</summary>
        public static void RegistStudentConnect(Action<Message> _action)
        {
            studentConnect += _action;
        }

        /// <summary>Teacher: a student's connection is gone.</summary>
        public static void RegistStudentDisConnect(Action<Message> _action)
        {
            studentDisConnect += _action;
        }

        /// <summary>Student: connected to the teacher.</summary>
        public static void RegistMyselfConnect(Action<Message> _action)
        {
            myselfConnect += _action;
        }

        /// <summary>Student: the connection to the teacher is gone.</summary>
        public static void RegistMyselfDisConnect(Action<Message> _action)
        {
            myselfDisConnect += _action;
        }

        #endregion

        #region 主循环

        /// <summary>
        /// Runs what arrived since the last call, in order.
        /// </summary>
        public static void update()
        {
            Action action;
            while (received.TryDequeue(out action))
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        #endregion

        #region 发送

        public static void SendToStudentCall(string _key, JSONObject _data, string _studentIp, Action<Message> _callback)
        {
            foreach (StudentSession session in StudentsAt(_studentIp))
            {
                SendRequest(session, "call", _key, _data, _callback);
            }
        }

        public static void SendToStudentLet(string _key, JSONObject _data, string _studentIp)
        {
            foreach (StudentSession session in StudentsAt(_studentIp))
            {
                SendRequest(session, "let", _key, _data, null);
            }
        }

        public static void SendToAllStudentCall(string _key, JSONObject _data, Action<Message> _callback)
        {
            foreach (StudentSession session in StudentsAt(null))
            {
                SendRequest(session, "call", _key, _data, _callback);
            }
        }

        public static void SendToAllStudentLet(string _key, JSONObject _data)
        {
            foreach (StudentSession session in StudentsAt(null))
            {
                SendRequest(session, "let", _key, _data, null);
            }
        }

        public static void SendToTeacherCall(string _key, JSONObject _data, Action<Message> _callback)
        {
            StudentSession session = teacher;
            if (session != null)
            {
                SendRequest(session, "call", _key, _data, _callback);
            }
        }

        public static void SendToTeacherLet(string _key, JSONObject _data)
        {
            StudentSession session = teacher;
            if (session != null)
            {
                SendRequest(session, "let", _key, _data, null);
            }
        }

        #endregion

        #region 截图

        /// <summary>
        /// Teacher: asks a student for the names of its screenshots. The callback gets
        /// {"Names": {"0": name, ..., "Length": n}}.
        /// </summary>
        public static void GetThumbnailList(string _studentIp, Action<Message> _callback)
        {
            foreach (StudentSession session in StudentsAt(_studentIp))
            {
                SendRequest(session, "thumbs", null, null, _callback);
            }
        }

        /// <summary>
        /// Teacher: fetches one screenshot from a student and saves it under ImageSavePath/&lt;ip&gt;/.
        /// The callback gets {"path": saved file, "name": name, "isSucceed": bool}.
        /// </summary>
        public static void GetImage(string _studentIp, string _name, Action<Message> _callback)
        {
            foreach (StudentSession session in StudentsAt(_studentIp))
            {
                StudentSession from = session;
                SendRequest(session, "image", _name, null, (msg) =>
                {
                    if (_callback != null)
                    {
                        _callback(new Message(SaveImage(from, _name, msg.parameter), from));
                    }
                });
            }
        }

        /// <summary>
        /// Student: the folder whose PNG files are offered to the teacher.
        /// </summary>
        public static string CapturePath
        {
            get { return OBRORIO_ID._CapturePath; }
        }

        /// <summary>
        /// Teacher: where fetched screenshots are kept.
        /// </summary>
        public static string ImageSavePath
        {
            get { return Application.dataPath + "/StudentImage/"; }
        }

        private static JSONObject ListThumbnails()
        {
            JSONObject names = new JSONObject();
            int count = 0;
            DirectoryInfo dir = new DirectoryInfo(CapturePath);
            if (dir.Exists)
            {
                FileInfo[] files = dir.GetFiles("*.png");
                Array.Sort(files, (a, b) => string.CompareOrdinal(a.Name, b.Name));
                foreach (FileInfo file in files)
                {
                    names.SetField(count.ToString(), file.Name);
                    count++;
                }
            }
            names.SetField("Length", count);
            JSONObject reply = new JSONObject();
            reply.SetField("Names", names);
            return reply;
        }

        private static JSONObject ReadImage(string _name)
        {
            JSONObject reply = new JSONObject();
            reply.SetField("name", _name);
            string file = Path.Combine(CapturePath, Path.GetFileName(_name ?? ""));
            bool exists = !string.IsNullOrEmpty(_name) && File.Exists(file);
            reply.SetField("isSucceed", exists);
            if (exists)
            {
                reply.SetField("data", Convert.ToBase64String(File.ReadAllBytes(file)));
            }
            return reply;
        }

        private static JSONObject SaveImage(StudentSession _from, string _name, JSONObject _reply)
        {
            JSONObject result = new JSONObject();
            result.SetField("name", _name);
            string path = "";
            bool isSucceed = false;
            if (_reply != null && _reply.HasField("isSucceed") && _reply.GetField("isSucceed").b && _reply.HasField("data"))
            {
                string dir = ImageSavePath + _from.getIpAddress() + "/";
                Directory.CreateDirectory(dir);
                path = dir + Path.GetFileName(_name);
                File.WriteAllBytes(path, Convert.FromBase64String(_reply.GetField("data").str));
                isSucceed = true;
            }
            result.SetField("path", path);
            result.SetField("isSucceed", isSucceed);
            return result;
        }

        #endregion

        #region 网络线程

        private static void AcceptLoop(TcpListener _listener)
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                client.NoDelay = true;
                StudentSession session = new StudentSession(client);
                Thread reader = new Thread(() => ReadLoop(session, true));
                reader.IsBackground = true;
                reader.Start();
            }
        }

        private static void ConnectLoop(string _address, int _port, string _mac)
        {
            while (running)
            {
                TcpClient client = new TcpClient();
                try
                {
                    client.NoDelay = true;
                    client.Connect(IPAddress.Parse(_address), _port);
                }
                catch (Exception)
                {
                    client.Close();
                    Thread.Sleep(RetrySeconds * 1000);
                    continue;
                }
                StudentSession session = new StudentSession(client);
                JSONObject hello = new JSONObject();
                hello.SetField("t", "hello");
                hello.SetField("m", _mac);
                if (!running || !session.Send(hello))
                {
                    session.Close();
                    continue;
                }
                teacher = session;
                Enqueue(() => Raise(myselfConnect, new Message(null, session)));
                ReadLoop(session, false);
                if (teacher == session)
                {
                    teacher = null;
                }
                if (running)
                {
                    Thread.Sleep(RetrySeconds * 1000);
                }
            }
        }

        private static void ReadLoop(StudentSession _session, bool _isTeacher)
        {
            bool introduced = false;
            while (running)
            {
                JSONObject frame = _session.Receive();
                if (frame == null)
                {
                    break;
                }
                if (debug)
                {
                    Log("receive " + frame);
                }
                string type = Text(frame, "t");
                if (_isTeacher && type == "hello")
                {
                    if (introduced)
                    {
                        continue;
                    }
                    introduced = true;
                    _session.MacAddress = Text(frame, "m");
                    lock (students)
                    {
                        students.Add(_session);
                    }
                    Enqueue(() => Raise(studentConnect, new Message(null, _session)));
                    continue;
                }
                if (_isTeacher && !introduced)
                {
                    continue;
                }
                Handle(_session, type, frame);
            }
            _session.Close();
            if (_isTeacher)
            {
                bool removed;
                lock (students)
                {
                    removed = students.Remove(_session);
                }
                if (removed)
                {
                    Enqueue(() => Raise(studentDisConnect, new Message(null, _session)));
                }
            }
            else if (running)
            {
                Enqueue(() => Raise(myselfDisConnect, new Message(null, _session)));
            }
        }

        /// <summary>
        /// Network thread: queues the work a frame asks for; the main loop does it.
        /// </summary>
        private static void Handle(StudentSession _session, string _type, JSONObject _frame)
        {
            long id = _frame.HasField("n") ? _frame.GetField("n").i : 0;
            string key = Text(_frame, "k");
            JSONObject payload = Payload(_frame);
            switch (_type)
            {
                case "call":
                case "let":
                    Enqueue(() =>
                    {
                        JSONObject reply = null;
                        ServiceCall call;
                        if (key != null && calls.TryGetValue(key, out call))
                        {
                            reply = call.access(new Message(payload, _session));
                        }
                        else
                        {
                            Log("no receiver for " + key);
                        }
                        if (_type == "call")
                        {
                            SendReply(_session, id, reply);
                        }
                    });
                    break;
                case "thumbs":
                    Enqueue(() => SendReply(_session, id, ListThumbnails()));
                    break;
                case "image":
                    Enqueue(() => SendReply(_session, id, ReadImage(key)));
                    break;
                case "reply":
                    Action<Message> callback;
                    lock (waiting)
                    {
                        if (waiting.TryGetValue(id, out callback))
                        {
                            waiting.Remove(id);
                        }
                    }
                    if (callback != null)
                    {
                        Enqueue(() => callback(new Message(payload, _session)));
                    }
                    break;
            }
        }

        #endregion

        #region 帧

        private static void SendRequest(StudentSession _session, string _type, string _key, JSONObject _data, Action<Message> _callback)
        {
            JSONObject frame = new JSONObject();
            frame.SetField("t", _type);
            if (_key != null)
            {
                frame.SetField("k", _key);
            }
            if (_type != "let")
            {
                long id = Interlocked.Increment(ref nextId);
                frame.SetField("n", id);
                if (_callback != null)
                {
                    lock (waiting)
                    {
                        waiting[id] = _callback;
                    }
                }
            }
            if (_data != null)
            {
                frame.SetField("p", _data);
            }
            if (debug)
            {
                Log("send " + frame);
            }
            _session.Send(frame);
        }

        private static void SendReply(StudentSession _session, long _id, JSONObject _reply)
        {
            JSONObject frame = new JSONObject();
            frame.SetField("t", "reply");
            frame.SetField("n", _id);
            if (_reply != null)
            {
                frame.SetField("p", _reply);
            }
            _session.Send(frame);
        }

        /// <summary>
        /// The payload; null when none was sent or it is JSON null.
        /// </summary>
        private static JSONObject Payload(JSONObject _frame)
        {
            JSONObject payload = _frame.GetField("p");
            if (payload == null || payload.IsNull)
            {
                return null;
            }
            return payload;
        }

        private static string Text(JSONObject _frame, string _name)
        {
            JSONObject field = _frame.GetField(_name);
            return field != null && field.IsString ? field.str : null;
        }

        private static List<StudentSession> StudentsAt(string _ip)
        {
            List<StudentSession> result = new List<StudentSession>();
            if (role != Teacher)
            {
                return result;
            }
            lock (students)
            {
                foreach (StudentSession session in students)
                {
                    if (_ip == null || session.getIpAddress() == _ip)
                    {
                        result.Add(session);
                    }
                }
            }
            return result;
        }

        private static void Enqueue(Action _action)
        {
            received.Enqueue(_action);
        }

        private static void Raise(Action<Message> _event, Message _msg)
        {
            if (_event != null)
            {
                _event(_msg);
            }
        }

        private static void Log(string _info)
        {
            if (debug)
            {
                Debug.Log("[NetSDK] " + _info);
            }
        }

        #endregion
    }
}
