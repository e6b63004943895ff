// Stands in for the agsXMPP library part JEP65Socket (XEP-0065 SOCKS5 bytestream socket, connect and listen), written from this project's callers.
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using agsXMPP.Net;
using AlvaLix.Tools.IM;

namespace agsXMPP.protocol.extensions.filetransfer
{
    /// <summary>
    /// The SOCKS5 address is SHA1(SID + initiator + target) in lower-case hex (XEP-0065). Once connected, a reader
    /// thread raises OnReceive; the peer closing raises OnError(SocketErrorException(Success)), a socket failure
    /// OnError(SocketErrorException(code)); a failed connect raises OnError with the SocketException.
    /// </summary>
    public class JEP65Socket : BaseSocket
    {
        private volatile bool connected;

        public JEP65Socket()
        {
            ConnectTimeout = 10000;
        }

        public Jid Initiator { get; set; }

        public Jid Target { get; set; }

        public string SID { get; set; }

        public string Address { get; set; }

        public int Port { get; set; }

        public int ConnectTimeout { get; set; }

        /// <summary>Custom: set when the user cancels; the sender's loop reads it.</summary>
        public bool Interupted { get; set; }

        public bool Connected { get { return connected; } }

        public Socket Socket { get; private set; }

        private string DestinationAddress
        {
            get
            {
                using (SHA1 sha = SHA1.Create())
                {
                    byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(SID + Initiator + Target));
                    return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
            }
        }

        /// <summary>Connects to Address:Port and negotiates the stream; the outcome is in Connected.</summary>
        public void SyncConnect()
        {
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                IAsyncResult ar = s.BeginConnect(Address, Port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(ConnectTimeout))
                {
                    s.Close();
                    throw new SocketException((int)SocketError.TimedOut);
                }
                s.EndConnect(ar);
                s.ReceiveTimeout = ConnectTimeout;
                Exchange(s, new byte[] { 5, 1, 0 }, 2);
                byte[] reply = Exchange(s, Frame(1), 5);
                Read(s, reply[4] + 2);
                if (reply[1] != 0) throw new SocketException((int)SocketError.ConnectionRefused);
                s.ReceiveTimeout = 0;
            }
            catch (Exception ex)
            {
                s.Close();
                FireOnError(ex is SocketException ? ex : new SocketException((int)SocketError.ConnectionAborted));
                return;
            }
            Start(s);
        }

        /// <summary>Custom: waits on ip:port for the target's SOCKS5 connect; returns the listening socket, or null if the port is taken.</summary>
        public Socket Listen(IPAddress ip, int port)
        {
            Socket listener = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                listener.Bind(new IPEndPoint(ip, port));
                listener.Listen(1);
            }
            catch (SocketException)
            {
                listener.Close();
                return null;
            }
            new Thread(() => Accept(listener)) { IsBackground = true, Name = "JEP65Listen" }.Start();
            return listener;
        }

        private void Accept(Socket listener)
        {
            Socket s = null;
            try
            {
                s = listener.Accept();
                byte[] hello = Read(s, 2);
                Read(s, hello[1]);
                byte[] request = Exchange(s, new byte[] { 5, 0 }, 5);
                string address = Encoding.ASCII.GetString(Read(s, request[4] + 2), 0, request[4]);
                if (address != DestinationAddress) throw new SocketException((int)SocketError.ConnectionRefused);
                s.Send(Frame(0));
            }
            catch (Exception)
            {
                if (s != null) s.Close();
                return;
            }
            finally
            {
                listener.Close();
            }
            Start(s);
        }

        public void Disconnect(Exception ex)
        {
            if (!connected) return;
            connected = false;
            Socket.Close();
            FireOnDisconnect(ex);
        }

        private void Start(Socket s)
        {
            Socket = s;
            connected = true;
            FireOnConnect();
            new Thread(() => ReceiveLoop(s)) { IsBackground = true, Name = "JEP65Receive" }.Start();
        }

        private void ReceiveLoop(Socket s)
        {
            byte[] buffer = new byte[8192];
            try
            {
                int n;
                while ((n = s.Receive(buffer)) > 0) FireOnReceive(buffer, n);
                if (connected && s == Socket) FireOnError(new SocketErrorException(SocketError.Success));
            }
            catch (SocketException ex)
            {
                if (connected && s == Socket) FireOnError(new SocketErrorException(ex.SocketErrorCode));
            }
            catch (ObjectDisposedException) { }
        }

        /// <summary>A SOCKS5 frame for the destination: code 1 is the connect request, 0 the success reply.</summary>
        private byte[] Frame(byte code)
        {
            byte[] addr = Encoding.ASCII.GetBytes(DestinationAddress);
            byte[] r = new byte[7 + addr.Length];
            r[0] = 5;
            r[1] = code;
            r[3] = 3;
            r[4] = (byte)addr.Length;
            addr.CopyTo(r, 5);
            return r;
        }

        private static byte[] Exchange(Socket s, byte[] send, int receive)
        {
            s.Send(send);
            return Read(s, receive);
        }

        private static byte[] Read(Socket s, int count)
        {
            byte[] b = new byte[count];
            for (int got = 0, n; got < count; got += n)
                if ((n = s.Receive(b, got, count - got, SocketFlags.None)) == 0) throw new SocketException((int)SocketError.ConnectionReset);
            return b;
        }
    }
}
