/*
 * Exercises the history window's chat paging, announcement delivery and read tracking, the status
 * menu's presence broadcast and the password change, all on the logged-in session shared through
 * ServiceFixture. The tests drive real forms: they locate controls with Find, pump window messages
 * with WaitFor until asynchronous results show up, and reach private members by reflection where
 * needed. A second user logs in on a plain XMPP connection through Connect, either to watch what
 * the server sends or to see which password it accepts. The session is shared by the whole
 * collection, so tests that change its status or password set it back before they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using Message = agsXMPP.protocol.client.Message;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.RichTextBox;
using AlvaLix.Common.Trees;
using AlvaLix.ControlLib.Tools;
using AlvaLix.ControlLib.Tools.BBS.BBSControl;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools.BBS.Impl;
using AlvaLix.Main.Header;
using AlvaLix.Services;
using AlvaLix.Services.Communication;
using AlvaLix.Services.Log;
using AlvaLix.Tools.History;
using AlvaLix.Tools.IM;
using Xunit;
using static AlvaLix.Tests.ServiceFixture;

namespace AlvaLix.Tests
{
    /// <summary>
    /// The history window, announcements, the status menu and the password change, as alice (the fixture) uses them.
    /// </summary>
    [Collection("Session")]
    public class HistoryNoticeSettingTests
    {
        /// <summary>
        /// Supplies the server port for plain connections; the logged-in session itself is reached
        /// through static facades.
        /// </summary>
        private readonly ServiceFixture fixture;

        public HistoryNoticeSettingTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }


        /// <summary>
        /// Flattens a tree depth-first, each node before its children, so a node at any depth can
        /// be picked with LINQ. For a root A with children B and C, where B has child D, it yields
        /// A, B, D, C.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
        }

        /// <summary>Logs a plain connection in; false when the server refuses the password.</summary>
        private bool Connect(string user, string password, out XmppClientConnection connection)
        {
            // Each call builds a fresh connection, and the out parameter is set even when log-in
            // is refused.
            connection = new XmppClientConnection { Server = "localhost", Port = fixture.Port, Username = user, Password = password, Resource = "test" };
            bool ok = false;
            ManualResetEvent answered = new ManualResetEvent(false);
            // Both handlers set answered, so the wait ends on success or refusal; only OnLogin
            // sets ok.
            connection.OnLogin += sender => { ok = true; answered.Set(); };
            connection.OnAuthError += (sender, e) => answered.Set();
            connection.Open();
            // Ten seconds with neither event fails the test instead of returning false, so a
            // silent server is never mistaken for a refused password.
            Assert.True(answered.WaitOne(10000), user + " got no answer");
            return ok;
        }

        [Fact]
        public void TheHistoryWindowShowsTheNewestChatPageWithBobAndPagesBackToTheOlderOne()
        {
            IChatter bob = Chatter.FindChatter("bob@localhost");
            // Writes 51 messages, hist-00 to hist-50. Two-digit numbers keep one Contains check
            // from matching another, for example hist-1 inside hist-10. Each entry is then marked
            // not unread.
            for (int i = 0; i <= 50; i++)
            {
                Message m = new Message { From = new Jid("bob@localhost/test"), To = new Jid("alice@localhost"), Type = MessageType.chat, Body = "hist-" + i.ToString("00") };
                LogManagerFacade.ChatLogManager.ChangeUnread(LogManagerFacade.ChatLogManager.Create(m, ChatScene.OneToOne, bob), false);
            }
            MessageManageForm form = MessageManageForm.Instance;
            form.Show();
            MsgManageTypeTreeView tree = Find<MsgManageTypeTreeView>(form, t => true);
            // Selecting the node whose Key is bob's bare JID loads his chat log into the window's
            // rich text box.
            tree.SelectedNode = AllNodes(tree.Nodes).OfType<MessageManageTypeNode>().First(n => "bob@localhost".Equals(n.Key));
            RichTextBoxEx chat = Find<RichTextBoxEx>(form, r => true);
            // hist-49 followed by a newline shows that the newest page has rendered. The absence
            // of hist-00 shows that this page stops short of the oldest entry.
            Assert.True(WaitFor(() => chat.Text.Contains("hist-49\n")));
            Assert.DoesNotContain("hist-00", chat.Text);
            // bt_backPage moves to the older page, which must contain hist-00.
            Find<Button>(form, b => b.Name == "bt_backPage").PerformClick();
            Assert.True(WaitFor(() => chat.Text.Contains("hist-00")));
            form.Close();
        }

        [Fact]
        public void AnAnnouncementIsReadOnOpeningLocallyAndOnTheServerAndListedInTheSentRecords()
        {
            // An eight-character random suffix makes the title unique, so bulletins already in the
            // shared database are never matched.
            string title = "bbs-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Electronalert alert = new Electronalert { Title = title, Content = "meeting at 3", Created = "alice", CreateDate = DateTime.Now, Receiver = "alice" };
            ContactToolsFacade.BBSManager.Send(alert);
            // Bulletins reach a client once it has told the server it has loaded, as the program does after the main window.
            ManagerFacade.InitializationManager.NotifyServerWhenLoaded();
            // The title appears in GetAll only after the server has delivered the bulletin back to
            // alice.
            Assert.True(WaitFor(() => ContactToolsFacade.BBSManager.GetAll().Any(a => a.Title == title)));
            BBSForm form = BBSForm.Instance;
            form.Show();
            // Excluding BBSSendRecord keeps the search on the received list rather than the sent
            // records.
            BBSViewReceiveCtrl received = Find<BBSViewReceiveCtrl>(form, c => !(c is BBSSendRecord));
            Assert.True(WaitFor(() => Find<ListView>(received, l => true).Items.Cast<ListViewItem>().Any(i => i.Text == title)));
            // Selecting the list item opens the bulletin, and the checks that follow expect this
            // to mark it read both locally and on the server.
            Find<ListView>(received, l => true).Items.Cast<ListViewItem>().First(i => i.Text == title).Selected = true;
            Assert.True(WaitFor(() => ContactToolsFacade.BBSManager.GetAll().Single(a => a.Title == title).IsRead));
            Assert.Equal("meeting at 3", Find<RichTextBox>(received, r => true).Text);
            long id = ContactToolsFacade.BBSManager.GetAll().Single(a => a.Title == title).Id;
            // The read-status text fetched by id begins with the read marker and alice's display
            // name, which shows the server recorded her read.
            Assert.StartsWith("已读: Alice Wang", ContactToolsFacade.BBSManager.GetReadStatusContentById(id));
            BBSSendRecord sent = Find<BBSSendRecord>(form, c => true);
            // LoadAlerts is called directly so the sent list is refreshed with the new bulletin
            // before it is searched.
            sent.LoadAlerts();
            Assert.Contains(Find<ListView>(sent, l => true).Items.Cast<ListViewItem>(), i => i.Text == title);
            form.Close();
        }

        [Fact]
        public void AnAnnouncementToAnotherDepartmentStaysInTheSendersRecords()
        {
            string title = "dept-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Receiver "2" with IsDepart set addresses a department, not alice. The bulletin must
            // still show in GetAll as one she sent.
            ContactToolsFacade.BBSManager.Send(new Electronalert { Title = title, Content = "x", Created = "alice", CreateDate = DateTime.Now, Receiver = "2", IsDepart = true });
            Assert.Contains(ContactToolsFacade.BBSManager.GetAll(), a => a.Title == title);
        }

        [Fact]
        public void ChoosingBusyInTheStatusMenuReachesBobInTheCompanyRoom()
        {
            XmppClientConnection bob;
            // bob logs in with his own password on a plain connection so he can watch alice's
            // presence.
            Assert.True(Connect("bob", "bob", out bob));
            ManualResetEvent busy = new ManualResetEvent(false);
            // In the room, alice's presence arrives with her nickname as the resource. Only a busy
            // show from that nickname sets the event.
            bob.OnPresence += (sender, p) => { if (p.From.Resource == "alice" && p.Show == PresentStatus.ToShowType(OnlineStatus.Busy)) busy.Set(); };
            // Presence sent to the room JID with nickname bob joins the company room, so bob
            // receives presence from the other occupants.
            bob.Send(new Presence { To = new Jid("1000000@conference.localhost/bob") });
            // The panel sits in a shown form so its controls get handles and its menu items can be
            // clicked.
            using (Form host = new Form())
            {
                StatusPanel1 panel = new StatusPanel1();
                host.Controls.Add(panel);
                host.Show();
                // statusMenu is private, so it is read by reflection. The item clicked is the one
                // whose Tag holds OnlineStatus.Busy.
                ContextMenuStrip menu = (ContextMenuStrip)typeof(StatusPanel1).GetField("statusMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                menu.Items.Cast<ToolStripItem>().First(i => OnlineStatus.Busy.Equals(i.Tag)).PerformClick();
                Assert.True(busy.WaitOne(10000));
                Assert.Equal(OnlineStatus.Busy, ManagerFacade.SessionManager.Myself.OnlineState);
            }
            // Puts the shared session back online so later tests do not start busy.
            ManagerFacade.SessionManager.HandleNewState(OnlineStatus.Online);
            bob.Close();
        }

        [Fact]
        public void APasswordChangeNeedsTheOldPasswordAndThenOnlyTheNewOneLogsIn()
        {
            using (ModifyPasswordForm form = new ModifyPasswordForm())
            {
                // Modify returns null on success; a wrong old password must yield a non-null
                // result.
                Assert.NotNull(form.Modify("wrong", "alice2", "alice2"));
                Assert.Null(form.Modify("alice", "alice2", "alice2"));
                try
                {
                    XmppClientConnection connection;
                    // After the change the old password is refused and the new one logs in. Each
                    // Connect opens its own connection.
                    Assert.False(Connect("alice", "alice", out connection));
                    Assert.True(Connect("alice", "alice2", out connection));
                    connection.Close();
                }
                finally
                {
                    // Sets the password back in the finally, even when an assert above fails,
                    // because the shared session and other tests log alice in with the original
                    // password.
                    Assert.Null(form.Modify("alice2", "alice", "alice"));
                }
            }
        }
    }
}
