/*
 * Connects a TCP client on a background thread to the address in strIP and strPort, reads a first
 * reply, then loops reading replies that it descrambles with BytesUNLock using strPW as the key.
 * Each reply must pass marker-substring checks and a numeric check on the text after its last '&'.
 * A pass sets Lab3D.isUnlocked, Lab3D.isNetPassed and isModuleOpened, while a failure clears the
 * unlock flags and sets isCloseQJX. Start builds the IP/port settings panel and hands it this
 * GameObject, and OnApplicationQuit stops the thread and closes the socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class TcpClientForXWAndroid_S : MonoBehaviour
{
	private Socket clientSocket;

	private IPAddress ip;

	private IPEndPoint ipEnd;

	private string recvStr;

	private string sendStr;

	private byte[] recvData;

	private byte[] sendData;

	private string strPW;

	private int recvLen;

	private Thread connectThread;

	public string strIP;

	public string strPort;

	public float fTimeInitSocket;

	public float fTimeSocketConneted;

	public bool bSocketConnected;

	/// <summary>
	/// Set to 0 by SocketQuit, 1 once connected, 3 when a reply carries the first marker, and 4
	/// when it lacks it.
	/// </summary>
	public int iState;

	private float fSource;

	private bool isModuleOpened;

	private bool isCloseQJX;

	private bool isLoadingMessage;

	/// <summary>
	/// strIP and strPort are parsed here on the caller's thread, so malformed text throws before
	/// any thread starts; connecting and receiving both run on connectThread, so this returns
	/// without waiting for the connection.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void InitSocket()
	{
		Lab3D.strDebug = "";
		fTimeInitSocket = Time.time;
		ip = IPAddress.Parse(strIP);
		ipEnd = new IPEndPoint(ip, int.Parse(strPort));
		connectThread = new Thread(SocketReceive);
		connectThread.Start();
	}

	/// <summary>
	/// Closes any earlier socket before opening a new IPv4 TCP connection, then blocks for one
	/// first reply, which is stored in recvStr but not checked; only after it arrives is the client
	/// marked connected.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SocketConnet()
	{
		if (clientSocket != null)
		{
			clientSocket.Close();
		}
		clientSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		clientSocket.Connect(ipEnd);
		recvLen = clientSocket.Receive(recvData);
		recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);
		bSocketConnected = true;
		iState = 1;
		if (Lab3D.strDebug == "od!p1D")
		{
			Lab3D.strDebug = "";
		}
	}

	/// <summary>
	/// Frames a message as one zero byte followed by the UTF-8 bytes of the trimmed text, sent
	/// unscrambled; for example "ab " goes out as 00 61 62.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SocketSend(string sendStr)
	{
		string b = sendStr.Trim();
		byte[] array = Encoding.UTF8.GetBytes(b);
		byte[] array2 = new byte[array.Length + 1];
		array2[0] = 0;
		Buffer.BlockCopy(array, 0, array2, 1, array.Length);
		clientSocket.Send(array2);
	}

	/// <summary>
	/// Runs on connectThread and never returns on its own; SocketQuit ends it by aborting the
	/// thread. Each pass reads into a fresh 1024-byte buffer, so a longer reply is split across
	/// passes and each piece is checked separately.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SocketReceive()
	{
		byte[] array;
		string s;
		float num;
		float result;
		DateTime now;
		SocketConnet();
		while (true)
		{
			recvData = new byte[1024];
			recvLen = clientSocket.Receive(recvData);
			if (recvLen == 0)
			{
				continue;
			}
			// The key is re-encoded from strPW on each pass, so whatever strPW holds when a reply
			// arrives is used.
			array = Encoding.UTF8.GetBytes(strPW);
			BytesUNLock(recvData, recvLen, array, array.Length);
			recvStr = Encoding.UTF8.GetString(recvData, 0, recvLen);
			if (!recvStr.Contains("SPSX2"))
			{
				iState = 4;
				Lab3D.strDebug = "";
				isModuleOpened = false;
				Lab3D.isUnlocked = false;
				isCloseQJX = true;
				continue;
			}
			iState = 3;
			Lab3D.isUnlocked = true;
			// Takes the text after the last '&', or the whole reply when there is none, because
			// LastIndexOf returns -1 and the start becomes 0; for example "x&y&0.5" gives "0.5".
			s = recvStr.Substring(recvStr.LastIndexOf("&") + 1, recvStr.Length - recvStr.LastIndexOf("&") - 1);
			num = 0f;
			now = DateTime.Now;
			string text = now.ToString("HH:mm:ss").Substring(8, 2);
			result = 0f;
			if (!float.TryParse(text, out result) || !float.TryParse(s, out num))
			{
				Lab3D.strDebug = "";
				isModuleOpened = false;
				Lab3D.isUnlocked = false;
				isCloseQJX = true;
				continue;
			}
			// The received number must equal Sin(result / 38 * fSource) within 1e-5, so the sender
			// must use the same fSource.
			if (!(Mathf.Abs(num - Mathf.Sin(result / 38f * fSource)) < 1E-05))
			{
				Lab3D.strDebug = "";
				isModuleOpened = false;
				Lab3D.isUnlocked = false;
				isCloseQJX = true;
				continue;
			}
			// This second marker is checked only after the numeric test has passed.
			if (!recvStr.Contains("SjiM21"))
			{
				isModuleOpened = false;
				Lab3D.isUnlocked = false;
				isCloseQJX = true;
				Lab3D.strDebug = "";
				continue;
			}
			isModuleOpened = true;
			Lab3D.isNetPassed = true;
			Lab3D.strDebug = "";
		}
	}

	/// <summary>
	/// The null checks let this run even when InitSocket was never called.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void SocketQuit()
	{
		if (connectThread != null)
		{
			connectThread.Interrupt();
			connectThread.Abort();
		}
		if (clientSocket != null)
		{
			clientSocket.Close();
			clientSocket = null;
		}
		iState = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
	}

	/// <summary>
	/// Returns early while Lab3D.strLoadingMessage is non-empty or a panel already exists under
	/// SettingCavasXY, so at most one panel is created per parent. The prefab is scaled by
	/// PanelFormScaleBase / PanelFormScale (base 1, scale 2 gives 0.5) and shifted left by half the
	/// parent's width.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		if (Lab3D.strLoadingMessage != "")
		{
			return;
		}
		isLoadingMessage = false;
		GameObject gameObject = GameObject.Find("SettingCavasXY");
		if (Lab3D.GetChildGameObjectByName(gameObject, "_IP_Port_Setting_Canvas") != null)
		{
			return;
		}
		GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load("_IP_Port_Setting_Canvas"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
		gameObject2.transform.SetParent(gameObject.transform);
		gameObject2.name = "_IP_Port_Setting_Canvas";
		gameObject2.transform.localScale = new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);
		Rect rect = gameObject.GetComponent<RectTransform>().rect;
		gameObject2.GetComponent<RectTransform>().anchoredPosition = new Vector2((0f - rect.width) / 2f, 0f);
		gameObject2.GetComponent<_IP_Port_Setting_S>().gmeTcpClient = base.gameObject;
		Lab3D.GetChildGameObjectByName(gameObject2, "文本").GetComponent<Text>().text = "协议更新...";
		Lab3D.isMouseCtrlButton = true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnApplicationQuit()
	{
		SocketQuit();
	}

	/// <summary>
	/// Scrambles in place: XORs each of the first _len bytes with the key, cycling through its
	/// first _pwLen bytes, then rotates each full three-byte group left (a b c becomes b c a); a
	/// trailing one or two bytes are only XORed.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void BytesLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
	{
		int num = 0;
		for (int i = 0; i < _len; i++)
		{
			if (num >= _pwLen)
			{
				num = 0;
			}
			_data[i] ^= _pw[num++];
		}
		for (int j = 0; j < _len - 2; j += 3)
		{
			byte b = _data[j];
			_data[j] = _data[j + 1];
			_data[j + 1] = _data[j + 2];
			_data[j + 2] = b;
		}
	}

	/// <summary>
	/// Undoes BytesLock by reversing its steps: it first rotates each full three-byte group right
	/// (b c a back to a b c), then applies the same cycling XOR, which cancels itself; with a
	/// two-byte key and _len 5, bytes 0 to 4 use key bytes 0 1 0 1 0.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void BytesUNLock(byte[] _data, int _len, byte[] _pw, int _pwLen)
	{
		for (int i = 0; i < _len - 2; i += 3)
		{
			byte b = _data[i];
			_data[i] = _data[i + 2];
			_data[i + 2] = _data[i + 1];
			_data[i + 1] = b;
		}
		int num = 0;
		for (int j = 0; j < _len; j++)
		{
			if (num >= _pwLen)
			{
				num = 0;
			}
			_data[j] ^= _pw[num++];
		}
	}
}
