/*
 * Finds local ports that are not in use by taking a snapshot of the active TCP listeners, UDP
 * listeners and TCP connections. The result holds only for the moment of that snapshot.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net;
using System.Windows.Forms;
using System.Collections;

namespace PluginImplUtil
{
    /// <summary>
    /// 网络使用帮助类
    /// </summary>
    public static class NetHelper
    {
        /// <summary>
        /// 获取第一个可用的端口
        /// </summary>
        /// <returns>可获取的端口号</returns>
        public static int GetFirstAvailablePort()
        {
            int MAX_PORT = 65535;
            int BEGIN_PORT = 1024;
            // Checks ports 1024 through 65534 in order and returns the first free one, or -1 if
            // all are taken; each check takes a fresh snapshot.
            for (int i = BEGIN_PORT; i < MAX_PORT; i++)
            {
                if (PortIsAvailable(i)) return i;
            }
            return -1;
        }

        /// <summary>
        /// 用户是否占用
        /// </summary>
        /// <returns>被占用的Port</returns>
        public static List<int> PortIsUsed()
        {
            IPGlobalProperties properties = IPGlobalProperties.GetIPGlobalProperties();
            IPEndPoint[] listenerEndPoints = properties.GetActiveTcpListeners();
            IPEndPoint[] receiveEndPoints = properties.GetActiveUdpListeners();
            TcpConnectionInformation[] connectInfomations = properties.GetActiveTcpConnections();
            // The list may hold the same port more than once, for example a TCP listener and its
            // accepted connections share a local port; callers only test membership.
            List<int> isUsedPort = new List<int>();
            foreach (IPEndPoint endPoint in listenerEndPoints)
            {
                isUsedPort.Add(endPoint.Port);
            }

            foreach (IPEndPoint endPoint in receiveEndPoints)
            {
                isUsedPort.Add(endPoint.Port);
            }

            foreach (TcpConnectionInformation connectInfomation in connectInfomations)
            {
                // For connections only the local side counts, since the remote port belongs to the
                // other host.
                isUsedPort.Add(connectInfomation.LocalEndPoint.Port);//本地占用点
            }
            return isUsedPort;
        }

        /// <summary>
        /// 检查端口是否可用
        /// </summary>
        /// <param name="port">等待检查的端口</param>
        /// <returns>检查该端口是否可用</returns>
        public static bool PortIsAvailable(int port)
        {
            bool canUse = true;
            IList portUsed = PortIsUsed();
            foreach (int p in portUsed)
            {
                if (p == port)
                {
                    canUse = false;
                    break;
                }
            }
            return canUse;
        }
    }
}
