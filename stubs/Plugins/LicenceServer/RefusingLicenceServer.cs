// Stand-in for the licence server (and the serial-number activation server) the program's licence clients talk to
// (TcpClient_S, TcpClientForXWAndroid_S, _SN_TCPClient_S). The real server and its protocol key are not part of the
// source; this one always refuses: to every connection it sends the refusal text, reads what the client asks (if
// anything), sends the refusal again and closes. It grants nothing and knows no key.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    public sealed class RefusingLicenceServer : IDisposable
    {
        /// <summary>What every answer says (the licence clients' refusal code).</summary>
        public const string Refusal = "REFUSED/-10002";

        readonly TcpListener listener;
        readonly Thread thread;
        int connections;
        volatile bool running = true;

        /// <summary>Listens on the given address and port (0: any free port).</summary>
        public RefusingLicenceServer(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "RefusingLicenceServer" };
            thread.Start();
        }

        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        /// <summary>Connections answered so far.</summary>
        public int Connections => Volatile.Read(ref connections);

        /// <summary>The last request a client sent (its text, without the leading 0x00), or null.</summary>
        public string LastRequest { get; private set; }

        void Serve()
        {
            byte[] refusal = Encoding.UTF8.GetBytes(Refusal);
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                try
                {
                    using (client)
                    {
                        NetworkStream stream = client.GetStream();
                        stream.Write(refusal, 0, refusal.Length);
                        client.Client.ReceiveTimeout = 300;
                        byte[] buffer = new byte[1024];
                        try
                        {
                            int n = stream.Read(buffer, 0, buffer.Length);
                            if (n > 0) LastRequest = Encoding.UTF8.GetString(buffer, 0, n).TrimStart('\0');
                        }
                        catch (Exception) { }
                        stream.Write(refusal, 0, refusal.Length);
                        Interlocked.Increment(ref connections);
                    }
                }
                catch (Exception) { }
            }
        }

        public void Dispose()
        {
            running = false;
            listener.Stop();
        }
    }
}
