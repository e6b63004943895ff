using System.Net;
using System.Net.Sockets;

namespace AlvaLix.Services
{
    /// <summary>
    /// Whether a host is in the local network, and this machine's address toward the XMPP server
    /// (the one a direct file transfer listens on).
    /// </summary>
    public static class IPAddressExtension
    {
        public static bool IsLan(this string host)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(host, out ip))
            {
                try
                {
                    ip = Dns.GetHostAddresses(host)[0];
                }
                catch (SocketException)
                {
                    return false;
                }
            }
            byte[] b = ip.GetAddressBytes();
            return IPAddress.IsLoopback(ip) || (ip.AddressFamily == AddressFamily.InterNetwork
                && (b[0] == 10 || (b[0] == 172 && b[1] >= 16 && b[1] < 32) || (b[0] == 192 && b[1] == 168)));
        }

        /// <summary>
        /// The local end of a UDP socket aimed at the server; nothing is sent.
        /// </summary>
        public static IPAddress GetLocalIpAddress()
        {
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                socket.Connect(ManagerFacade.SessionManager.Server, 9);
                return ((IPEndPoint)socket.LocalEndPoint).Address;
            }
        }
    }
}
