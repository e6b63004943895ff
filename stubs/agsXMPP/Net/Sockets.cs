// Stands in for the agsXMPP library part Net (socket base and the XMPP client socket), written from this project's callers.
using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;

namespace agsXMPP.Net
{
    public enum SocketConnectionType
    {
        Direct
    }

    /// <summary>Events shared by the library's sockets; handlers never throw into the socket's thread.</summary>
    public abstract class BaseSocket
    {
        public delegate void OnSocketDataHandler(object sender, byte[] data, int count);

        public event ObjectHandler OnConnect;
        public event OnDisconnectHandler OnDisconnect;
        public event OnSocketDataHandler OnReceive;
        public event ErrorHandler OnError;

        protected void FireOnConnect() { Raise(() => { if (OnConnect != null) OnConnect(this); }); }

        protected void FireOnDisconnect(Exception ex) { Raise(() => { if (OnDisconnect != null) OnDisconnect(this, ex); }); }

        protected void FireOnReceive(byte[] data, int count) { Raise(() => { if (OnReceive != null) OnReceive(this, data, count); }); }

        protected void FireOnError(Exception ex) { Raise(() => { if (OnError != null) OnError(this, ex); }); }

        private static void Raise(Action a)
        {
            try { a(); }
            catch (Exception ex) { System.Diagnostics.Trace.TraceError("agsXMPP socket handler: " + ex); }
        }
    }

    /// <summary>The plain TCP link of an XMPP connection (no TLS, so the certificate callback is never asked).</summary>
    public class ClientSocket
    {
        private TcpClient client;
        private Stream stream;

        public event RemoteCertificateValidationCallback OnValidateCertificate;

        internal Stream Stream { get { return stream; } }

        internal void Connect(string host, int port)
        {
            TcpClient c = new TcpClient();
            c.Connect(host, port);
            c.NoDelay = true;
            client = c;
            stream = c.GetStream();
        }

        internal void Send(string xml)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(xml);
            lock (this) stream.Write(bytes, 0, bytes.Length);
        }

        internal void Close()
        {
            if (client != null) client.Close();
        }
    }
}
