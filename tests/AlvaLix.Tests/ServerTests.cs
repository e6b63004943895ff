using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Xmpp;
using AlvaLix.Xmpp.Protocol.Iq.Structure;
using Xunit;

namespace AlvaLix.Tests
{
    /// <summary>The company server stand-in (stubs/XmppServer, built with the solution) run as a process on a free port.</summary>
    public class ServerTests : IDisposable
    {
        private readonly string data = Path.Combine(Path.GetTempPath(), "xmppserver-" + Guid.NewGuid().ToString("N"));
        private readonly Process server;
        private readonly int port;

        public ServerTests()
        {
            string exe = Path.Combine(Path.GetDirectoryName(typeof(ServerTests).Assembly.Location), "../../../../stubs/XmppServer/bin/Debug/XmppServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.GetFullPath(exe) + "\" 0 --socks 0 --http 0 --data \"" + data + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            // "XmppServer listening on 127.0.0.1:<port> ..."
            port = int.Parse(server.StandardOutput.ReadLine().Split(':')[1].Split(' ')[0]);
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(data, true);
        }

        private XmppClientConnection Login(string user)
        {
            XmppClientConnection c = new XmppClientConnection { Server = "localhost", Port = port, Username = user, Password = user, Resource = "test" };
            ManualResetEvent loggedIn = new ManualResetEvent(false);
            c.OnLogin += sender => loggedIn.Set();
            c.Open();
            Assert.True(loggedIn.WaitOne(10000), user + " did not log in");
            return c;
        }

        [Fact]
        public void LogsInGetsTheStructureAndASecondConnectionReceivesTheChat()
        {
            ElementFactoryEx.Init();
            XmppClientConnection alice = Login("alice"), bob = Login("bob");
            Structure structure = (Structure)alice.IqGrabber.SendIq(new StructureIq(IqType.get), 10000).Query;
            Assert.Equal(4, structure.GetDepartments().Count);
            Assert.Contains(structure.GetColleagues(), c => c.UserName == "bob" && c.DepartmentId == 2 && c.GetPositionIds()[0].Id == 2);

            MessageS received = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            bob.OnMessage += (sender, m) => { received = m; arrived.Set(); };
            alice.Send(new MessageS { To = new Jid("bob@localhost"), Type = MessageType.chat, Body = "hello bob" });
            Assert.True(arrived.WaitOne(10000));
            Assert.Equal("hello bob", received.Body);
            Assert.Equal("alice@localhost", received.From.Bare);
            alice.Close();
            bob.Close();
        }
    }
}
