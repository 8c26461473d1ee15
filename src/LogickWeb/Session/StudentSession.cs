using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LogickWeb.Session
{
    /// <summary>
    /// One classroom connection (a student on the teacher's side, the teacher on a student's
    /// side). Frames are a 4-byte big-endian length and UTF-8 JSON text.
    /// </summary>
    public class StudentSession
    {
        /// <summary>
        /// Seconds between keep-alive frames once addSendTimer has run.
        /// </summary>
        public const int SendTimerSeconds = 2;

        private readonly TcpClient client;
        private readonly NetworkStream stream;
        private readonly object sendLock = new object();
        private readonly string ipAddress;
        private Timer sendTimer;
        private volatile bool closed;

        /// <summary>
        /// The other side's MAC, known once it has introduced itself.
        /// </summary>
        internal string MacAddress;

        internal StudentSession(TcpClient _client)
        {
            client = _client;
            stream = _client.GetStream();
            ipAddress = ((IPEndPoint)_client.Client.RemoteEndPoint).Address.ToString();
        }

        public string getIpAddress()
        {
            return ipAddress;
        }

        public string getMacAddress()
        {
            return MacAddress;
        }

        internal bool IsClosed
        {
            get { return closed; }
        }

        /// <summary>
        /// Starts the keep-alive: a frame every SendTimerSeconds, so a dead connection is noticed
        /// by the failing write.
        /// </summary>
        public void addSendTimer()
        {
            if (sendTimer != null)
            {
                return;
            }
            sendTimer = new Timer(_ =>
            {
                JSONObject beat = new JSONObject();
                beat.SetField("t", "beat");
                Send(beat);
            }, null, SendTimerSeconds * 1000, SendTimerSeconds * 1000);
        }

        /// <summary>
        /// Writes one frame; false when the connection is gone.
        /// </summary>
        internal bool Send(JSONObject _frame)
        {
            byte[] body = Encoding.UTF8.GetBytes(_frame.ToString());
            byte[] head = new byte[4];
            head[0] = (byte)(body.Length >> 24);
            head[1] = (byte)(body.Length >> 16);
            head[2] = (byte)(body.Length >> 8);
            head[3] = (byte)body.Length;
            try
            {
                lock (sendLock)
                {
                    if (closed)
                    {
                        return false;
                    }
                    stream.Write(head, 0, 4);
                    stream.Write(body, 0, body.Length);
                    stream.Flush();
                }
                return true;
            }
            catch (Exception)
            {
                Close();
                return false;
            }
        }

        /// <summary>
        /// Reads one frame, blocking; null when the connection is gone.
        /// </summary>
        internal JSONObject Receive()
        {
            try
            {
                byte[] head = ReadExactly(4);
                if (head == null)
                {
                    return null;
                }
                int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                if (length < 0)
                {
                    return null;
                }
                byte[] body = ReadExactly(length);
                if (body == null)
                {
                    return null;
                }
                return new JSONObject(Encoding.UTF8.GetString(body));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private byte[] ReadExactly(int _count)
        {
            byte[] buffer = new byte[_count];
            int read = 0;
            while (read < _count)
            {
                int n = stream.Read(buffer, read, _count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        internal void Close()
        {
            closed = true;
            if (sendTimer != null)
            {
                sendTimer.Dispose();
                sendTimer = null;
            }
            try
            {
                client.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
