// Stand-in for the company XMPP server: start-up, command line and the HTTP folder for upgrades.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace XmppServer
{
    static class Program
    {
        // XmppServer.exe [port=5222] [--domain localhost] [--data <folder>] [--socks 7777] [--http <adminConsole.port>]
        static int Main(string[] args)
        {
            string Opt(string name) { int i = Array.IndexOf(args, name); return i >= 0 && i + 1 < args.Length ? args[i + 1] : null; }
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            var plain = args.Where((a, i) => !a.StartsWith("--") && (i == 0 || !args[i - 1].StartsWith("--"))).ToList();
            int port = plain.Count > 0 ? int.Parse(plain[0]) : 5222;
            var server = new Server(Path.Combine(exeDir, "company.xml"), Opt("--data") ?? Path.Combine(exeDir, "data"), Opt("--domain"));
            server.Start(port, int.Parse(Opt("--socks") ?? "7777"), Opt("--http") == null ? (int?)null : int.Parse(Opt("--http")));
            Console.WriteLine("XmppServer listening on 127.0.0.1:{0} domain {1} socks5 {2} http {3} data {4}",
                server.Port, server.Domain, server.SocksPort, server.HttpPort, server.DataDir);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public static TcpListener Listen(int port, Action<Socket> serve)
        {
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            new Thread(() =>
            {
                while (true)
                {
                    Socket c;
                    try { c = l.AcceptSocket(); } catch { return; }
                    new Thread(() => { try { serve(c); } catch (Exception e) { Console.Error.WriteLine(e.Message); } }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return l;
        }

        // GET/HEAD of files under <data>/downloads/, e.g. /downloads/upgrade/... for the updater.
        public static void ServeHttp(Socket c, string root)
        {
            using (var ns = new NetworkStream(c, true))
            {
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    int b = ns.ReadByte();
                    if (b < 0) return;
                    head.Append((char)b);
                }
                string[] req = head.ToString().Split(' ');
                string path = Uri.UnescapeDataString(req.Length > 1 ? req[1].Split('?')[0] : "/");
                string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
                bool ok = path.StartsWith("/downloads/") && file.StartsWith(Path.GetFullPath(root)) && File.Exists(file);
                byte[] body = ok ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
                byte[] hdr = Encoding.ASCII.GetBytes(string.Format("HTTP/1.1 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n",
                    ok ? "200 OK" : "404 Not Found", ok ? "application/octet-stream" : "text/plain", body.Length));
                ns.Write(hdr, 0, hdr.Length);
                if (req[0] != "HEAD") ns.Write(body, 0, body.Length);
            }
        }
    }
}
