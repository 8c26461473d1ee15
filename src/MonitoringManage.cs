/*
 * Streams monitoring images over UDP port 15010, with the role chosen by
 * OBRORIO_Utility.L_UseType. On the server, Start binds a UdpClient and starts a dedicated thread
 * that passes each large enough datagram to msd. On the client, Update attaches a MonitoringData
 * to the camera once and subscribes to its eves event. Each frame it then opens or closes the
 * socket according to ClientInfo.IsMonitor, and opening sets md.isStart so frames flow through
 * SendTextureEvent to the server. The shared field net is both the client and server socket, and
 * disposing it is what ends the receive loop.
 */
using System;
using UnityEngine;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using OBRORIO;
using OBRORIO.NetWork;

/// <summary>
/// 观察者管理Mono
/// </summary>
public class MonitoringManage : MonoBehaviour
{
    private MonitoringData md;//数据
    public MonitoringServerData msd;//数据接收
    private UdpClient net;//udp
    private Thread thread;//线程
    private Byte[] receivedBytes;//接收的byte
    private OBRORIO_C_Login cLogin;
    private IPEndPoint serverIpEndPoint;//the ip and port
    private IPEndPoint sendPla;


    private void Start()
    {
        switch (OBRORIO.OBRORIO_Utility.L_UseType)
        {
            case OBRORIO.OBRORIO_Utility.UserType.Server:
                InitServerUDP();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// 客户端登录者储存。
    /// </summary>
    private OBRORIO_C_Login CLogin
    {
        get
        {
            // Unity's bool conversion also treats a destroyed component as missing, which triggers
            // a fresh lookup by object name. If no such object exists, GetComponent throws, and
            // InitCleintUDP catches and logs the exception.
            if (!cLogin)
            {
                cLogin = GameObject.Find("_C_LoginSucceed").GetComponent<OBRORIO_C_Login>();
            }
            return cLogin;
        }

    }
    //账号初始化
    private void InitCleintUDP()
    {
        try
        {
            // Connect runs every frame while monitoring is on, so this guard creates the client
            // only once. ConnectBack sets net back to null so the next Connect builds a new one.
            if (net == null)
            {
                net = new UdpClient();
                serverIpEndPoint = new IPEndPoint(IPAddress.Parse(CLogin.ServerIP), 15010); //端口号和Unity端通信端口一致即可。
                StartMonitoring();
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// 发送bytes
    /// </summary>
    /// <param name="bytes"></param>
    private void ClientToServerSend(byte[] bytes)
    {
        try
        {
            if (net != null)
            {
                // Each byte array goes out whole as a single datagram to the endpoint fixed at
                // connect time.
                net.Send(bytes, bytes.Length, serverIpEndPoint);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.ToString());
        }
    }


    private void Update()
    {
        if (OBRORIO.OBRORIO_Utility.L_UseType == OBRORIO.OBRORIO_Utility.UserType.Client)
        {
            // Creating md first matters because StartMonitoring, reached through Connect, only
            // sets isStart when md already exists.
            MonitoringDataUpdate();
            MonitroingStaticUpdate();
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    /// <param name="bytes"></param>
    private void SendTextureEvent(byte[] bytes)
    {
        ClientToServerSend(bytes);
    }

    /// <summary>
    /// 相机挂载Monitoring
    /// </summary>
    private void MonitoringDataUpdate()
    {
        if (md == null)
        {
            md = OBRORIO_OBRORIO.LCamera.gameObject.AddComponent<MonitoringData>();
            // Subscribed only once, since md is created only when it is null.
            md.eves += new SetTexture2DByte(SendTextureEvent);
        }
    }

    /// <summary>
    /// 连接状态
    /// </summary>
    private void MonitroingStaticUpdate()
    {
        if (OBRORIO_Client.ClientInfo.IsMonitor)
        {
            Connect();
        }
        else
        {
            ConnectBack();
        }
    }

    /// <summary>
    /// 连接
    /// </summary>
    private void Connect()
    {
        InitCleintUDP();
    }

    /// <summary>
    /// 断开
    /// </summary>
    private void ConnectBack()
    {
        try
        {
            if (net != null)
            {
                // Stopping md before closing keeps it from producing frames, and nulling net makes
                // ClientToServerSend skip any send that still arrives.
                EndMonitoring();
                net.Close();
                net = null;
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.ToString());
        }
    }


    /// <summary>
    /// 开始监视数据
    /// </summary>
    public void StartMonitoring()
    {
        if (md != null)
            md.isStart = true;
    }

    /// <summary>
    /// 取消监视
    /// </summary>
    public void EndMonitoring()
    {
        if (md != null)
            md.isStart = false;
    }



    //服务器初始化
    private void InitServerUDP()
    {
        try
        {
            // Binding the fixed port can fail, for example when it is already in use. The
            // exception is logged and rethrown, so Start fails and no thread is created.
            net = new UdpClient(15010);//端口号和unity端通信端口一致即可。
            thread = new Thread(new ThreadStart(ReceiveData));
            thread.Priority = System.Threading.ThreadPriority.Highest;
            // As a foreground thread it keeps running until net is disposed, which OnDestroy does
            // by closing it.
            thread.IsBackground = false;
            thread.Start();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.ToString());
            throw;
        }

    }

    /// <summary>
    /// 接受数据，后台线程
    /// </summary>
    private void ReceiveData()
    {
        while (true)
        {
            try
            {
                // Blocks until a datagram arrives, and stores the sender's endpoint in sendPla.
                receivedBytes = net.Receive(ref sendPla);
                // Datagrams of 1000 bytes or fewer are dropped. AddImage is called on this thread
                // and relies on its own lock.
                if (receivedBytes.Length > 1000)
                {
                    msd.AddImage(receivedBytes);
                }
                Thread.Sleep(0);
            }
            catch (ObjectDisposedException)
            {
                // A disposed socket is the only way out of the loop, while any other error is
                // logged and receiving continues.
                return;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.ToString());
            }
        }
    }


    /// <summary>
    /// 销毁
    /// </summary>
    public void OnDestroy()
    {
        try
        {
            if (net != null)
            {
                net.Close();
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.ToString());
        }
    }

}
