using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using Message = agsXMPP.protocol.client.Message;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Setting;
using AlvaLix.Xmpp;
using Xunit;

// The settings and the session are one per process, so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlvaLix.Tests
{
    /// <summary>
    /// The stand-in server on a free port, and alice logged in through SessionManager.Login and
    /// InitializationManager.Start as the program does (SessionManager is one per process).
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public readonly string Data = Path.Combine(Path.GetTempPath(), "alvalix-svc-" + Guid.NewGuid().ToString("N"));
        public readonly Process Server;
        public readonly int Port;

        public ServiceFixture()
        {
            string bin = Path.GetDirectoryName(typeof(ServiceFixture).Assembly.Location);
            string exe = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/XmppServer/bin/Debug/XmppServer.exe"));
            Server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" 0 --socks 0 --http 0 --data \"" + Data + "/server\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
            Port = int.Parse(Server.StandardOutput.ReadLine().Split(':')[1].Split(' ')[0]);

            // One settings folder for the whole test process: the settings are singletons.
            InitialSettings.Instance.AppDataDirectory = EntitiesTests.DataDir;
            NetSetting.Instance.Server = "localhost";
            NetSetting.Instance.Port = Port;
            ElementFactoryEx.Init();
            try
            {
                // The log-in as the program runs it: a wrong password is refused, the right one starts the session.
                Assert.Equal("用户名或密码错误！", Program.Login(new LocalAccount("alice") { Password = "wrong" }));
                Assert.Null(Program.Login(new LocalAccount("alice") { Password = "alice" }));
            }
            catch
            {
                // No Dispose follows a failed fixture: the server is stopped here.
                Server.Kill();
                throw;
            }
        }

        /// <summary>Another user on a plain connection to the server, logged in before it returns.</summary>
        public XmppClientConnection Connect(string user, Action<XmppClientConnection> hook)
        {
            XmppClientConnection c = new XmppClientConnection { Server = "localhost", Port = Port, Username = user, Password = user, Resource = "test" };
            ManualResetEvent loggedIn = new ManualResetEvent(false);
            c.OnLogin += sender => loggedIn.Set();
            hook(c);
            c.Open();
            Assert.True(loggedIn.WaitOne(10000), user + " did not log in");
            return c;
        }

        /// <summary>The first control under root of type T that matches.</summary>
        public static T Find<T>(Control root, Func<T, bool> match) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                T found = c is T && match((T)c) ? (T)c : Find(c, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Pumps the window messages until done holds or ms pass.</summary>
        public static bool WaitFor(Func<bool> done, int ms = 10000)
        {
            for (int i = 0; i < ms / 50 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return done();
        }

        public void Dispose()
        {
            ManagerFacade.SessionManager.Offline(OfflineCondition.ManMade);
            Server.Kill();
            Server.WaitForExit();
            Directory.Delete(Data, true);
        }
    }

    /// <summary>
    /// One logged-in SessionManager per process: every class that needs it joins this collection.
    /// </summary>
    [CollectionDefinition("Session")]
    public class SessionCollection : ICollectionFixture<ServiceFixture>
    {
    }

    [Collection("Session")]
    public class ServiceTests
    {
        private readonly ServiceFixture fixture;

        public ServiceTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartLoadsTheStructurePermissionsAndSipAccountAndInstallsTheLocalDatabase()
        {
            Assert.True(Colleague.AllInited);
            Assert.Contains(Colleague.All.Values, c => c.UserName == "bob" && c.Department.Name == "Sales");
            Assert.True(ManagerFacade.PermissionManager.CanContact(ContactToolType.SMS));
            Assert.Equal("8001", ManagerFacade.SessionManager.Myself.SipAccount.UserName);
            Assert.True(UserBaseSetting.GetInstance("alice").DbInstalled);
            Assert.Empty(LogManagerFacade.SmsLogManager.FindAll());
        }

        [Fact]
        public void OnlyTheUnreadIncomingChatComesBackOnLoad()
        {
            IChatter bobChatter = Chatter.FindChatter("bob@localhost");
            Message read = new Message { From = new Jid("bob@localhost/test"), To = new Jid("alice@localhost"), Type = MessageType.chat, Body = "seen already" };
            LogManagerFacade.ChatLogManager.ChangeUnread(LogManagerFacade.ChatLogManager.Create(read, ChatScene.OneToOne, bobChatter), false);
            Message incoming = new Message { From = new Jid("bob@localhost/test"), To = new Jid("alice@localhost"), Type = MessageType.chat, Body = "are you there" };
            LogManagerFacade.ChatLogManager.Create(incoming, ChatScene.OneToOne, bobChatter);
            LogManagerFacade.ChatLogManager.LoadUnreadChatMessage();
            for (int i = 0; i < 50 && bobChatter.UnreadMessageQueue.MessageCount == 0; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(new[] { "are you there" }, bobChatter.UnreadMessageQueue.Select(m => m.Body));
        }
    }
}
