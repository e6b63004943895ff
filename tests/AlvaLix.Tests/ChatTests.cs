/*
 * Drives the chat windows end to end as the fixture's signed-in user alice, with bob as a second
 * plain connection opened through the fixture. The tests check what reaches the other side, what
 * each window shows and what the chat log keeps. Login, Send and Logged stand for the other user,
 * the typing user and a look into the log, while Find and WaitFor come from ServiceFixture. The
 * tests share the Session collection, so xUnit runs them one at a time against the one session.
 * Each test closes what it opens and puts back any shared setting or queue it changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using Message = agsXMPP.protocol.client.Message;
using agsXMPP.protocol.iq.disco;
using System.Collections.Generic;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.RichTextBox;
using AlvaLix.ControlLib;
using AlvaLix.ControlLib.Common.Trees;
using AlvaLix.ControlLib.Main.MsgBox;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.ControlLib.Common.Trees.Styles;
using AlvaLix.Enums;
using AlvaLix.States;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Forms;
using AlvaLix.Services;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Services.Log;
using AlvaLix.Tools.IM;
using Xunit;
using static AlvaLix.Tests.ServiceFixture;

namespace AlvaLix.Tests
{
    /// <summary>
    /// The chat windows as alice (the fixture) uses them; bob is a plain connection to the server.
    /// </summary>
    [Collection("Session")]
    public class ChatTests
    {
        /// <summary>
        /// The session fixture shared by the whole Session collection, so its state carries from
        /// test to test.
        /// </summary>
        private readonly ServiceFixture fixture;

        public ChatTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        private XmppClientConnection Login(string user, Action<Message> onMessage)
        {
            // Only messages with a body reach onMessage, so bodyless stanzas never set the test's
            // received value; each test closes the connection it gets.
            return fixture.Connect(user, c => c.OnMessage += (sender, m) => { if (m.Body != null) onMessage(m); });
        }


        /// <summary>Types into the input box and clicks Send, as the user does.</summary>
        private static void Send(Form form, string text)
        {
            // The input box is the one editable RichTextBoxEx; the read-only one is the history
            // that later asserts read back.
            Find<RichTextBoxEx>(form, r => !r.ReadOnly).Text = text;
            Find<Skin.ButtonBase>(form, b => b.Text == "发送(&S)").PerformClick();
        }

        private static int Logged(string chatterBare, string body)
        {
            // Counts every stored line for that contact and body, so a result of 1 shows the line
            // was logged once and not doubled.
            return LogManagerFacade.ChatLogManager.FindAll().Count(m => m.ChatterBare == chatterBare && m.Body == body);
        }

        [Fact]
        public void AChatLineReachesTheContactAndTheLogAndTheReplyIsShownAndLoggedAsRead()
        {
            Message received = null;
            XmppClientConnection bob = Login("bob", m => received = m);
            ChatForm form = SingletonFormManager<ChatForm>.Show(Chatter.FindChatter("bob@localhost"));
            // A blank line goes first. If it were sent, received could hold it and the body check
            // below would fail, and it must also leave no log entry.
            Send(form, "  ");
            Send(form, "hello from the window");
            Assert.True(WaitFor(() => received != null));
            Assert.Equal("hello from the window", received.Body);
            Assert.Equal(1, Logged("bob@localhost", "hello from the window"));
            Assert.Equal(0, Logged("bob@localhost", "  "));

            // The reply comes while the window is open, so it must appear in the read-only history
            // and be stored with Unread false.
            bob.Send(new Message { To = new Jid("alice@localhost"), Type = MessageType.chat, Body = "hi alice" });
            Assert.True(WaitFor(() => Find<RichTextBoxEx>(form, r => r.ReadOnly).Text.Contains("hi alice")));
            Assert.Contains(LogManagerFacade.ChatLogManager.FindAll(), m => m.Body == "hi alice" && !m.Unread);
            form.Close();
            bob.Close();
        }

        [Fact]
        public void TheChatBoxSendsOnTheKeyTheSendKeySettingNames()
        {
            List<string> received = new List<string>();
            XmppClientConnection bob = Login("bob", m => received.Add(m.Body));
            ChatForm form = SingletonFormManager<ChatForm>.Show(Chatter.FindChatter("bob@localhost"));
            RichTextBoxEx input = Find<RichTextBoxEx>(form, r => !r.ReadOnly);
            Action<string, Keys> press = (text, keys) =>
            {
                input.Text = text;
                // OnKeyDown is protected, so reflection raises the key event directly, with no
                // focus or real key press needed.
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(input, new object[] { new KeyEventArgs(keys) });
            };
            Setting.UserBaseSetting setting = ManagerFacade.SessionManager.Myself.UserBaseSetting;
            try
            {
                // With Enter set, the Ctrl+Enter line must not be sent; only the plain Enter line
                // may go.
                setting.SendMessage = Setting.HotKeyType.SendHotKey.Enter;
                press("ctrl-enter while enter sends", Keys.Enter | Keys.Control);
                press("sent on enter", Keys.Enter);
                Assert.True(WaitFor(() => received.Contains("sent on enter")));
                // The reverse case: plain Enter must not send now.
                setting.SendMessage = Setting.HotKeyType.SendHotKey.CtrlEnter;
                press("enter while ctrl-enter sends", Keys.Enter);
                press("sent on ctrl-enter", Keys.Enter | Keys.Control);
                Assert.True(WaitFor(() => received.Contains("sent on ctrl-enter")));
                // The exact list shows that neither wrong-key line was sent and that the two right
                // ones arrived in order.
                Assert.Equal(new[] { "sent on enter", "sent on ctrl-enter" }, received);
            }
            finally
            {
                // The setting belongs to the shared session's own user and outlives this test, so
                // it is put back even when an assert fails.
                setting.SendMessage = Setting.HotKeyType.SendHotKey.CtrlEnter;
                form.Close();
                bob.Close();
            }
        }

        [Fact]
        public void ALineWithNoWindowOpenIsNoticedOnTheContactsNodeAndOpeningTheChatShowsAndClearsIt()
        {
            XmppClientConnection bob = Login("bob", m => { });
            ColleagueNode node = new ColleagueNode(Colleague.GetColleague("bob@localhost"));
            bool noticed = false;
            // No chat window is open, so the line must be counted on this node and raise its event
            // instead.
            node.OnMessageArrived += delegate { noticed = true; };
            bob.Send(new Message { To = new Jid("alice@localhost"), Type = MessageType.chat, Body = "are you in" });
            Assert.True(WaitFor(() => noticed && node.UnreadMessageCount > 0));
            // The first entry of the recent-contact list must now be a colleague.
            Assert.IsAssignableFrom<IColleague>(LogManagerFacade.RecentContactManager.RecentContactList.First().ContactObject);

            ChatForm form = SingletonFormManager<ChatForm>.Show(Chatter.FindChatter("bob@localhost"));
            Assert.Contains("are you in", Find<RichTextBoxEx>(form, r => r.ReadOnly).Text);
            // Opening the window shows the waiting line and must reset the node's unread count to
            // 0.
            Assert.Equal(0, node.UnreadMessageCount);
            form.Close();
            bob.Close();
        }

        [Fact]
        public void ALineArrivingAfterTheMessageCentreIsClosedIsQueuedAndTheReopenedCentreListsIt()
        {
            // Showing and closing the centre first makes the line arrive after the centre has been
            // closed.
            MessageBoxForm.Instance.Show();
            MessageBoxForm.Instance.Close();
            IChatter carol = Chatter.FindChatter("carol@localhost");
            IChatMessage line = LogManagerFacade.ChatLogManager.Create(new Message { From = new Jid("carol@localhost/test"), To = new Jid("alice@localhost"), Type = MessageType.chat, Body = "after the centre closed" }, ChatScene.OneToOne, carol);
            // Queued on another thread, as the message thread does.
            Exception thrown = null;
            Thread thread = new Thread(() => { try { carol.AppendMessage(line); } catch (Exception e) { thrown = e; } });
            thread.Start();
            thread.Join();
            // An exception on the worker thread is carried back through thrown, so it fails this
            // test instead of staying on that thread.
            Assert.Null(thrown);

            MessageBoxForm centre = MessageBoxForm.Instance;
            centre.Show();
            // The reopened centre must list carol's unread queue itself as the Value of one of its
            // items.
            Assert.Contains(Find<ListBox>(centre, l => true).Items.Cast<Common.ListItem>(), i => i.Value == carol.UnreadMessageQueue);
            centre.Close();
            // The queue is emptied so no unread line is carried into later tests on the shared
            // session.
            carol.UnreadMessageQueue.Clear();
        }

        [Fact]
        public void TheGroupsColumnHostsTheOwnDepartmentAndADepartmentTreeIsRootedAtItsDepartment()
        {
            MainForm main = new MainForm();
            main.Show();
            PanelManager.SetCurrentPanel(PanelType.Contact, true);
            DepartGroupTreeView tree = Find<DepartGroupTreeView>(main, t => true);
            // The tree is waited on rather than read at once, and it must end with exactly one
            // root.
            Assert.True(WaitFor(() => tree.Nodes.Count == 1));
            Assert.Equal("Alvalix Head Office", ((DepartmentNode)tree.Nodes[0]).Department.Name);
            main.Close();

            // Single fails unless exactly one department is named Sales.
            IDepartment sales = Department.All.Values.Single(d => d.Name == "Sales");
            DepartmentStyle style = new DepartmentStyle(new List<DepartmentNode> { new DepartmentFixedNode(sales) },
                sales.Colleagues.Select(c => new ColleagueNode(c)).ToList());
            // With every department and colleague shown, restyling must give one root node, and
            // that node must hold Sales itself, the department the style was built for.
            Assert.Same(sales, ((DepartmentNode)style.ChanageStyle(sales, DepartDisplayStyle.All, ColleagueDisplayStyle.All).Single()).Department);
        }

        [Fact]
        public void AFileOfferIsShownUnderMyNameAndKeyedByItsTransferId()
        {
            // GetTempFileName creates an empty real file for the offer to describe.
            FileInitiator initiator = new FileInitiator(new Jid("bob@localhost"), new FileInfo(Path.GetTempFileName()), "sid-1");
            Assert.Equal("sid-1", initiator.FileMessage.Sid);
            Assert.Equal(ManagerFacade.SessionManager.Myself.Nickname, initiator.FileMessage.SenderName);
        }

        [Fact]
        public void AWorkGroupLineReachesAMemberAndTheRoomEchoIsNotLoggedTwice()
        {
            Message received = null;
            XmppClientConnection bob = Login("bob", m => received = m);
            // The Guid's "N" form is 32 hex digits with no hyphens, so each run uses a new room on
            // the session's work-group service.
            Jid room = new Jid("team" + Guid.NewGuid().ToString("N"), ManagerFacade.SessionManager.WorkGroupService, null);
            IWorkGroup workGroup = ManagerFacade.WorkGroupManager.Create(room, ManagerFacade.SessionManager.Myself.Jid, "Team", "", "", true);
            ManagerFacade.SessionManager.MucManager.JoinRoom(room, "alice");
            // The server handles one connection's stanzas in order, so this reply follows the join.
            ManualResetEvent joined = new ManualResetEvent(false);
            new DiscoManager(ManagerFacade.SessionManager.XmppConnection).DiscoverInformation(room, (s, iq, d) => joined.Set(), null);
            // Waits at most ten seconds, so a failed join shows up here rather than in the chat
            // checks.
            Assert.True(joined.WaitOne(10000));
            ManagerFacade.SessionManager.MucManager.Invite(new[] { new Jid("bob@localhost") }, room, "");
            ManualResetEvent bobJoined = new ManualResetEvent(false);
            // Any presence from the room tells bob he is in. The handler is attached before bob
            // sends his join, so the reply cannot be missed.
            bob.OnPresence += (s, p) => { if (p.From.Bare == room.Bare) bobJoined.Set(); };
            bob.Send(new Presence { To = new Jid(room.Bare + "/bob") });
            Assert.True(bobJoined.WaitOne(10000));

            WGChatForm form = SingletonFormManager<WGChatForm>.Show(workGroup);
            Send(form, "hello team");
            Assert.True(WaitFor(() => received != null));
            Assert.Equal("hello team", received.Body);
            // The condition never holds, so WaitFor waits out its full limit. This gives the
            // room's echo of the line time to reach alice, and the count of 1 then shows the echo
            // was not logged again.
            WaitFor(() => false, 1000);
            Assert.Equal(1, Logged(room.Bare, "hello team"));
            // The group's history finds the line as its own, as the history tab lists it.
            Assert.Contains(LogManagerFacade.ChatLogManager.Dao.GetPager(ChatScene.WorkGroup, "", room.Bare, null, "", "", "").GetList(), m => m.Body == "hello team" && m.ToBareStr == "alice@localhost");
            form.Close();
            bob.Close();
        }

        [Fact]
        public void ADepartmentLineGoesToNoOneOutsideAndALineToTheDepartmentShowsInItsWindow()
        {
            Message received = null;
            XmppClientConnection bob = Login("bob", m => received = m);
            IDepartment department = ManagerFacade.SessionManager.Myself.GetSelfDepartment();
            DepartmentChatForm form = SingletonFormManager<DepartmentChatForm>.Show(department);
            Send(form, "to my department");
            // Here the expected result is a timeout: within the shorter limit, nothing may reach
            // bob.
            Assert.False(WaitFor(() => received != null, 1500));
            Assert.Equal(1, Logged(department.Jid.Bare, "to my department"));

            // Bob writes to the department's own Jid, and the open department window must show the
            // line, logged once under the department.
            bob.Send(new Message { To = department.Jid, Type = MessageType.chat, Body = "hello head office" });
            Assert.True(WaitFor(() => Find<RichTextBoxEx>(form, r => r.ReadOnly).Text.Contains("hello head office")));
            Assert.Equal(1, Logged(department.Jid.Bare, "hello head office"));
            form.Close();
            bob.Close();
        }
    }
}
