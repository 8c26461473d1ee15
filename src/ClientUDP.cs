/*
 * Listens for a UDP broadcast on port 15000 to learn a server IP, then passes it to subscribers of
 * the static MyEvent. Start binds the socket and launches a receive thread that blocks on incoming
 * datagrams. A coroutine on the main thread polls each frame until that thread sets IsGetIP, then
 * raises MyEvent once with ServerIP. ServerIP and IsGetIP are the state the two threads share.
 * OnDestroy ends the thread loop and closes the socket, and PCCallBackMyEvent adds a two-second
 * limit before restarting through Start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class ClientUDP : MonoBehaviour
{
    /// <summary>
    /// While false, Start does nothing but reschedule itself every 0.1 seconds.
    /// </summary>
    public static bool IsRecBroadcast = true;
    private UdpClient myUDP;

    //端口号
    private int helloPort = 15000;

    private IPEndPoint theServer;

    //接收线程
    private Thread rcvThread;

    //声明接受的字节
    private byte[] receivedBytes;
    private string receivedString;

    //服务器IP
    private string ServerIP;

    public static string myNetwordID = "332";

    public delegate void MyDelegate(string ServerIP);
    public static event MyDelegate MyEvent;

    private void Start()
    {
        if (!IsRecBroadcast)
        {
            //网路不存在重新启动;
            Invoke("Start", 0.1f);
            return;
        }

        try
        {
            // Binding fails if port 15000 is already taken; the catch below then retries Start
            // after 0.1 seconds.
            myUDP = new UdpClient(helloPort);
            // The thread is created only once; OnDestroy clears it so that a later Start builds a
            // new one.
            if (rcvThread == null)
            {
                //创建线程
                rcvThread = new Thread(new ThreadStart(receiveForever));
                rcvThread.Priority = System.Threading.ThreadPriority.Highest;
                // A foreground thread, so it keeps running until its loop ends, which OnDestroy
                // arranges by clearing rcvThread.
                rcvThread.IsBackground = false;
                rcvThread.Start();
            }

            StartCoroutine(CallBackMyEvent());
        }
        catch (System.Exception exception)
        {
            UnityEngine.Debug.Log(exception.ToString());
            //网路不存在重新启动;
            Invoke("Start", 0.1f);
        }
    }

    /// <summary>
    /// Raises MyEvent with an empty IP rather than a received one.
    /// </summary>
    private void StartClient()
    {
        ServerIP = "";
        if (MyEvent != null)
        {
            MyEvent(ServerIP);
        }
    }


    private bool IsGetIP = false;

    private float StartTime;
    private float TargetTime = 2f;
    private float offsetTime;
    /// <summary>
    /// 回调是否连接到服务器含视频页
    /// </summary>
    /// <returns></returns>
    IEnumerator CallBackMyEvent()
    {
        StartTime = Time.time;

        yield return new WaitForEndOfFrame();

        while (true)
        {
            //容错;
            if (IsGetIP)
            {
                // Fires once and stops polling; this coroutine has no timeout, so it waits as long
                // as no valid message arrives.
                if (MyEvent != null)
                {
                    MyEvent(ServerIP);
                }
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        yield break;
    }
    IEnumerator PCCallBackMyEvent()
    {
        //重启后防止协程不及时
        StartTime = Time.time;

        yield return new WaitForEndOfFrame();

        while (true)
        {
            //容错;
            if (IsGetIP)
            {
                if (MyEvent != null)
                {
                    MyEvent(ServerIP);
                }
                break;
            }

            offsetTime = Time.time - StartTime;

            //循环没有IP时
            if (offsetTime > TargetTime)
            {
                // After more than TargetTime (2 s) without an IP, closes the socket and ends the
                // receive loop; Start then runs two seconds later to rebind.
                OnDestroy();
                break;
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(2f);
        Start();
    }
    //开始线程
    private void receiveForever()
    {
        string[] temp = null;
        while (rcvThread != null)
        {
            try
            {
                Debug.Log("等待接收数据");
                // Blocks until a datagram arrives and stores the sender in theServer; closing
                // myUDP makes this throw, and the catch logs it.
                receivedBytes = myUDP.Receive(ref theServer);
                receivedString = Encoding.Default.GetString(receivedBytes, 0, receivedBytes.Length);
                Debug.Log(receivedString);

                if (receivedString.Length >= 8)
                {
                    temp = receivedString.Split(';');

                    if (temp.Length == 2)
                    {
                        // ServerIP is set before IsGetIP, the flag the main-thread coroutines
                        // poll; returning ends this thread after the first valid message.
                        ServerIP = temp[1];
                        IsGetIP = true;
                        return;
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debuger.Log(System.DateTime.Now + "接受数据错误:" + ex.Message + "\n");
            }

            Thread.Sleep(1000);
        }
    }


    /// <summary>
    /// Creates the socket only if none exists, returning false when binding the port fails.
    /// </summary>
    bool TryOpenUDP()
    {
        try
        {
            if (myUDP == null)
            {
                myUDP = new UdpClient(helloPort);
            }

            return true;
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    private void OnDestroy()
    {
        // Thread.Abort is unsupported on .NET: the receive loop ends once rcvThread is cleared.
        rcvThread = null;
        if (myUDP != null)
        {
            myUDP.Close();
        }
    }
}
