using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serial-number activation client: sends the serial number and e-mail the user entered
/// (Lab3D.strUserSn, Lab3D.strUserEmail) to the licence server of the scene's TcpClient_S
/// (its address is the one set in _IP_Port_Setting_S) and shows the server's answer in textNotes.
/// A refusal shows the "already used" text; no answer within fTimeOut seconds shows the
/// connection-error text. Nothing here unlocks the program.
/// </summary>
public class _SN_TCPClient_S : MonoBehaviour
{
    public Text textNotes;

    /// <summary>
    /// Seconds since InitSocket.
    /// </summary>
    public float fTimeSocketConneted;

    /// <summary>
    /// Seconds to wait for the server's answer.
    /// </summary>
    public float fTimeOut = 5f;

    /// <summary>
    /// 0: idle; 1: waiting for the answer; 2: refused; 3: accepted; 4: no answer.
    /// </summary>
    public int iState = 0;

    /// <summary>
    /// The server's answer, as received.
    /// </summary>
    public string recvStr;

    private Thread connectThread;
    private Socket clientSocket;

    public void InitSocket()
    {
        TcpClient_S server = FindObjectOfType<TcpClient_S>();
        if (server == null)
        {
            iState = 4;
            return;
        }
        IPEndPoint ipEnd = new IPEndPoint(IPAddress.Parse(server.strIP), int.Parse(server.strPort));
        string request = "SN:" + Lab3D.strUserSn + ";EMAIL:" + Lab3D.strUserEmail;
        iState = 1;
        recvStr = null;
        connectThread = new Thread(() => SocketRequest(ipEnd, request));
        connectThread.IsBackground = true;
        connectThread.Start();
    }

    /// <summary>
    /// Network thread: one request, one answer, in the licence server's framing (a 0x00 byte,
    /// then the text).
    /// </summary>
    private void SocketRequest(IPEndPoint _ipEnd, string _request)
    {
        try
        {
            clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            clientSocket.Connect(_ipEnd);
            byte[] text = Encoding.UTF8.GetBytes(_request.Trim());
            byte[] data = new byte[text.Length + 1];
            data[0] = 0x00;
            Buffer.BlockCopy(text, 0, data, 1, text.Length);
            clientSocket.Send(data);
            byte[] recvData = new byte[1024];
            int recvLen = clientSocket.Receive(recvData);
            recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);
            iState = recvStr.StartsWith("AUTH") ? 3 : 2;
        }
        catch (Exception)
        {
            iState = 4;
        }
        finally
        {
            if (clientSocket != null)
            {
                clientSocket.Close();
            }
        }
    }

    void Update()
    {
        fTimeSocketConneted += Time.deltaTime;
        if (iState == 1 && fTimeSocketConneted > fTimeOut)
        {
            iState = 4;
        }
        if (textNotes == null)
        {
            return;
        }
        switch (iState)
        {
            case 2:
                textNotes.text = _SN_User_Setting_S.textJC;
                break;
            case 3:
                textNotes.text = "";
                break;
            case 4:
                textNotes.text = _SN_User_Setting_S.textCC;
                break;
        }
    }

    void OnDestroy()
    {
        if (clientSocket != null)
        {
            clientSocket.Close();
        }
    }
}
