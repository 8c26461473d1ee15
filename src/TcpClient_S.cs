/*
 * Runs a licence handshake with a TCP server on a background thread and reports the result through
 * static flags on Lab3D. InitSocket builds the endpoint and starts the thread. The thread
 * connects, reads one greeting, then loops on Receive: each message is unscrambled by BytesUNLock
 * and checked for "AUTH" plus a time-based value. The fields recvData, recvLen, recvStr, iState
 * and the Lab3D flags are written from that thread without locking. SocketQuit, run on quit or
 * destroy, stops the thread and closes the socket.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public class TcpClient_S : MonoBehaviour {

    //客户端套接字  
    Socket clientSocket;
    IPAddress ip;
    IPEndPoint ipEnd;

    //接收数据  
    string recvStr;
    string sendStr;
    byte[] recvData;
    byte[] sendData;
    string strPW;
    int recvLen;

    //线程  
    Thread connectThread;
    public string strIP = "192.168.0.43";
    //端口从1024号开始可用
    public string strPort = "10202";
    //从开始到连接的时间
    public float fTimeInitSocket;
    //连接所花费的时间
    public float fTimeSocketConneted;
    public bool bSocketConnected;
    //0表示未连接
    //1表示已连接
    public int iState = 0;

    private float fSource;
    private bool isModuleOpened;
    private bool isCloseQJX;
    //初始化socket
    public void InitSocket()
    {
        Lab3D.strDebug = "系统已开始连接授权服务器~";
        // Only this start time is recorded here; nothing in this class sets fTimeSocketConneted.
        fTimeInitSocket = Time.realtimeSinceStartup;
        //定义连接服务器IP和端口
        ip = IPAddress.Parse(strIP);
        //将端口转换成整形
        ipEnd = new IPEndPoint(ip, int.Parse(strPort));
        //在主线程开启运行子线程  
        connectThread = new Thread(new ThreadStart(SocketReceive));
        // Parse errors on strIP or strPort throw above, on the caller's thread, before this worker
        // exists.
        connectThread.Start();
    }
    //链接连接服务端  
    void SocketConnet()
    {
        // On a reconnect after the server closes, the old socket is released before a new one
        // replaces it.
        if (clientSocket != null)
        {
            clientSocket.Close();
        }
        //定义一个套接字监听  
        //AddressFamily.InterNetwork表示此套接字只解析IPV4的寻址方式
        //SocketType.Stream表示流套接字类型，双向传输
        //ProtocolType.Tcp表示使用传输控制协议 (TCP) 协议进行传输  
        clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        //连接服务端 
        clientSocket.Connect(ipEnd);
        // The buffer is made here too: the receive loop only makes it after this first receive.
        recvData = new byte[1024];
        // This greeting is kept raw in recvStr: it is neither unscrambled nor checked for AUTH.
        recvLen = clientSocket.Receive(recvData);
        recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);
        bSocketConnected = true;
        iState = 1;
        // Only the start message is cleared, so an error text set by an earlier message stays
        // visible.
        if (Lab3D.strDebug == "系统已开始连接授权服务器~")
        {
            Lab3D.strDebug = "";
        }
    }

    void SocketSend(string sendStr)
    {
        //字符串转换成字节数组
         string finalStr = sendStr.Trim();
        byte[] sendData = Encoding.UTF8.GetBytes(finalStr);
        //新建一个新的数组,用来放换行回车符和字节长度
        byte[] bytLen = new byte[sendData.Length + 1];
        // The frame is one 0x00 byte followed by the trimmed UTF-8 text, so " hi " is sent as 00
        // 68 69.
        bytLen[0] = 0x00;
        Buffer.BlockCopy(sendData, 0, bytLen, 1, sendData.Length);
        //一起发送
        clientSocket.Send(bytLen);
    }

    //接收数据  
    void SocketReceive()
    {
        // A failure ends this thread and is logged, as the Unity player does with thread
        // exceptions; the program stays as it was (not unlocked).
        try
        {
            // When SocketQuit closes the socket, the blocked Receive throws, and that ends here as
            // a logged exception.
            SocketReceiveLoop();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    void SocketReceiveLoop()
    {
        SocketConnet();
        while (true)
        {
            recvData = new byte[1024];
            recvLen = clientSocket.Receive(recvData);
            // Receive returns 0 when the server has closed the connection, so the loop reconnects
            // rather than parsing an empty message.
            if (recvLen == 0)
            {
                SocketConnet();
                continue;
            }
            // recvData and recvLen are unscrambled in place before the text is decoded.
            byte[] bytPW = Encoding.UTF8.GetBytes(strPW);
            BytesUNLock(recvData, recvLen, bytPW, bytPW.Length);
            recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);
            //读到授权
            if (recvStr.Contains("AUTH"))
            {
                iState = 3;
                Lab3D.isUnlocked = true;
                // Takes the text after the last '/', so "AUTH/0.5" gives "0.5"; with no '/',
                // LastIndexOf is -1 and the whole string is kept.
                string strT = recvStr.Substring(recvStr.LastIndexOf("/") + 1, recvStr.Length - recvStr.LastIndexOf("/") - 1);
                float t = 0;
                DateTime t1 = System.DateTime.Now;
                string a = t1.ToString("HH:mm:ss:ffffff").Substring(7, 2);
                float fTime = 0;
                //非法篡改时间
                if (!float.TryParse(a, out fTime) || !float.TryParse(strT, out t))
                {
                    Lab3D.strDebug = "系统发生一个未知的致命错误~";
                    isModuleOpened = false;
                    Lab3D.isUnlocked = false;
                    isCloseQJX = true;
                }
                else if (Mathf.Abs(t - Mathf.Sin(fTime / 38 * fSource)) < 0.00001)
                {
                    isModuleOpened = true;
                    Lab3D.isNetPassed = true;
                }
                else if (t == -10002)
                {
                    Lab3D.strDebug = "系统发生一个未知的致命错误~";
                    isModuleOpened = false;
                    Lab3D.isUnlocked = false;
                    isCloseQJX = true;
                }
                else
                {
                    Lab3D.strDebug = "系统发生一个未知的致命错误~";
                    isModuleOpened = false;
                    Lab3D.isUnlocked = false;
                    isCloseQJX = true;
                }
            }
            else
            {
                iState = 4;
                Lab3D.strDebug = "系统发生一个未知的致命错误~";
                isModuleOpened = false;
                Lab3D.isUnlocked = false;
                isCloseQJX = true;
            }
        }

    }

    //连接关闭  
    void SocketQuit()
    {
        //关闭线程  
        if (connectThread != null)
        {
            connectThread.Interrupt();
            connectThread.Abort();
        }
        //最后关闭服务器
        if (clientSocket != null)
        {
            clientSocket.Close();
            clientSocket = null;
        }
        // Both OnApplicationQuit and OnDestroy call this; after the first call clientSocket is
        // null, so the socket is closed once.
        iState = 0;
    }

    public delegate void Fun();
    public event Fun evt_CreateDialog;


    void Awake()
    {
    }
    private void Start()
    {
    }

    void Update()
    {
    }
    private void OnApplicationQuit()
    {
        SocketQuit();
    }
    void OnDestroy()
    {
        SocketQuit();
    }
    /// <summary>
    /// Scrambles _data in place: the cycling password is XORed in, then each full triple (a,b,c)
    /// becomes (b,c,a). With _len 7 only bytes 0–5 are rotated; byte 6 gets the XOR alone.
    /// </summary>
    public static void BytesLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        int pi = 0;
        for (int i = 0; i < _len; ++i)
        {
            if (pi >= _pwLen)
            {
                pi = 0;
            }
            // xor the given password into it
            _data[i] ^= _pw[pi++];
        }
        // The bound _len - 2 stops at the last full triple, so the rotation never reads past _len.
        for (int j = 0; j < _len - 2; j += 3)
        {
            // exchange this byte with the saved one
            byte tb = _data[j];
            _data[j] = _data[j + 1];
            _data[j + 1] = _data[j + 2];
            _data[j + 2] = tb;
        }
    }
    public static void BytesUNLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
    {
        // Undoes BytesLock in reverse order: (b,c,a) goes back to (a,b,c) first, then the same XOR
        // is applied, as XOR is its own inverse.
        for (int i = 0; i < _len - 2; i += 3)
        {
            // get the saved byte
            byte tb = _data[i];
            _data[i] = _data[i + 2];
            _data[i + 2] = _data[i + 1];
            _data[i + 1] = tb;
        }
        int pi = 0;
        // Password bytes cycle: with _pwLen 3, data bytes 0–6 use password indexes 0,1,2,0,1,2,0.
        // An empty password makes the first _pw[0] read throw.
        for (int j = 0; j < _len; ++j)
        {
            if (pi >= _pwLen)
            {
                pi = 0;
            }
            // xor the given password into it
            _data[j] ^= _pw[pi++];
        }
    }
}
