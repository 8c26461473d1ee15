/*
 * Announces this machine's address on the local network by UDP broadcast. Start launches a
 * coroutine that waits for the end of a frame and creates the UdpClient. StartUDP then reads the
 * address from the settings and sends one broadcast to port 15000. It also starts a 500 ms
 * repeating timer that resends the same message. OnDestroy stops the timer and closes the socket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using UnityEngine;
using UnityEngine.Networking;

public class ServerUDP : MonoBehaviour
{
    private UdpClient myUDP;

    private string myIPString;

    private byte[] myBroadcastBytes;

    private IPEndPoint myIPEndPoint;

    private System.Timers.Timer timer1;

    /// <summary>
    /// This value is sent ahead of the address, separated by a semicolon.
    /// </summary>
    public static string myNetwordID = "mynetK";

    private void Start()
    {
        StartCoroutine(TryStartUDP());
    }

    private IEnumerator TryStartUDP()
    {
        yield return new WaitForEndOfFrame();
        // Opening the socket is retried once per frame until it succeeds.
        while (!CheckOpenUDP())
        {
            yield return new WaitForEndOfFrame();
        }

        StartUDP();
    }

    private bool CheckOpenUDP()
    {
        // Only a failing UdpClient constructor returns false, which makes the coroutine try again
        // next frame.
        try
        {
            if (this.myUDP == null)
            {
                this.myUDP = new UdpClient();
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private void StartUDP()
    {
        try
        {
            // The address announced is the one the teacher listens on (the settings' address).
            myIPString = XMLInterface.ins().ipAddress;

            // トランスポート層はUDPをしようするので定義する
            myIPEndPoint = new IPEndPoint(IPAddress.Broadcast, 15000);

            if (myUDP == null)
            {
                // IPが分からないので、どこかにブロードキャストするとき
                myUDP = new UdpClient();
            }
            if (myUDP != null)
            {
                // ブロードキャストとするものを数字に変換しておく
                myBroadcastBytes = Encoding.Default.GetBytes(myNetwordID + ";" + myIPString);
                // udpclientで送信
                myUDP.Send(myBroadcastBytes, myBroadcastBytes.Length, myIPEndPoint);
            }
        }
        catch (Exception)
        {
        }

        // This gives two broadcasts per second. Elapsed is raised on a thread-pool thread, so
        // OnTimer1 runs outside Unity's main thread.
        timer1 = new System.Timers.Timer(500);
        timer1.AutoReset = true;
        timer1.Elapsed += new ElapsedEventHandler(OnTimer1);
        timer1.Start();
    }

    private void StopBroadcast()
    {
        if (timer1 != null)
        {
            // The timer is stopped before the socket is closed. myUDP is not set to null, so a
            // later tick would not reopen it.
            timer1.Stop();
        }

        if (myUDP != null)
        {
            myUDP.Close();
        }
    }

    /// <summary>
    /// Each tick reopens the socket or rebuilds the endpoint if either is null, so sending recovers
    /// without a restart; failures are only logged.
    /// </summary>
    private void OnTimer1(object sender, ElapsedEventArgs e)
    {
        try
        {
            if (myUDP == null)
            {
                myUDP = new UdpClient();
            }
            if (myIPEndPoint == null)
            {
                myIPEndPoint = new IPEndPoint(IPAddress.Broadcast, 15000);
            }
            if (myUDP != null && myIPEndPoint != null)
            {
                // The payload is rebuilt on every tick, so any change to myNetwordID or myIPString
                // is sent on the next one.
                myBroadcastBytes = Encoding.Default.GetBytes(myNetwordID + ";" + myIPString);
                myUDP.Send(myBroadcastBytes, myBroadcastBytes.Length, myIPEndPoint);
            }
        }
        catch (Exception ex)
        {
            Debuger.Log("UDPマルチキャスト失敗：" + ex.Message);
        }
    }

    private void OnDestroy()
    {
        // This is the same teardown as StopBroadcast, run when Unity destroys the component.
        if (timer1 != null)
        {
            timer1.Stop();
        }

        if (myUDP != null)
        {
            myUDP.Close();
        }
    }
}
