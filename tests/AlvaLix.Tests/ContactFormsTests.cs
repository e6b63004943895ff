/*
 * Drives alice's contact windows end to end against a live server: each test fills a form or
 * control and clicks a button by its caption, while other accounts, logged in through the shared
 * fixture as bare XMPP connections, send or watch the presence stanzas on the other side. Results
 * are checked in shared static state, such as the Friend.All roster cache, the NotifyMessageBox
 * notices and the contact managers. Each condition is asserted true through WaitFor, since the
 * server's answers arrive asynchronously. Every test closes the connections it opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.iq.roster;
using AlvaLix.BusinessControl;
using AlvaLix.Common.MenuItems;
using AlvaLix.Common.Trees;
using AlvaLix.ControlLib;
using AlvaLix.ControlLib.Contact.Private;
using AlvaLix.ControlLib.Main.MsgBox;
using AlvaLix.Entities.Communication.IM.Impl;
using AlvaLix.Enums;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Main;
using AlvaLix.Services;
using AlvaLix.Services.Contact;
using AlvaLix.Services.Log;
using AlvaLix.Tools.History;
using AlvaLix.Tools.SMS;
using AlvaLix.WinFormControl;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using Xunit;
using static AlvaLix.Tests.ServiceFixture;

namespace AlvaLix.Tests
{
    /// <summary>
    /// Friends, private contacts and SMS through their windows as alice (the fixture) uses them;
    /// the other side is a plain connection to the server.
    /// </summary>
    [Collection("Session")]
    public class ContactFormsTests
    {
        /// <summary>
        /// Shared ServiceFixture injected by xUnit for the Session collection, so these tests share
        /// one alice and run one after another with the collection's other classes.
        /// </summary>
        private readonly ServiceFixture fixture;

        public ContactFormsTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Logs the user in as a separate XMPP connection and hands every presence stanza it
        /// receives to onPresence; callers keep only the stanza type they wait for.
        /// </summary>
        private XmppClientConnection Login(string user, Action<Presence> onPresence)
        {
            return fixture.Connect(user, c => c.OnPresence += (sender, p) => onPresence(p));
        }


        /// <summary>
        /// Raises the Click event of the button Find returns for this caption, which runs the same
        /// handlers a user's click would.
        /// </summary>
        private static void Click(Control root, string text)
        {
            Find<Button>(root, b => b.Text == text).PerformClick();
        }

        [Fact]
        public void AFriendRequestReachesTheOtherSideWithItsReasonAndARequestReceivedIsApproved()
        {
            // The roster is asked for at log-in.
            Assert.True(WaitFor(() => Friend.AllInited));
            // Written from the connections' presence handlers and read by the WaitFor conditions
            // below.
            Presence toCarol = null, toBob = null;
            // Each presence either replaces the held one, when it is a subscribe, or writes back
            // the old value, so an available presence from carol leaves toCarol as it was.
            XmppClientConnection carol = Login("carol", p => toCarol = p.Type == PresenceType.subscribe ? p : toCarol);
            XmppClientConnection bob = Login("bob", p => toBob = p.Type == PresenceType.subscribed ? p : toBob);

            // AddFriendsForm is a shared instance; the target colleague is set before Show, and
            // the reason goes into the multiline text box.
            AddFriendsForm form = AddFriendsForm.Instance;
            form.Colleague = Colleague.GetColleague("carol@localhost");
            form.Show();
            Find<TextBox>(form, t => t.Multiline).Text = "alice from head office";
            Click(form, "确定(&O)");
            Assert.True(WaitFor(() => toCarol != null));
            // The request must come from alice's bare JID and carry the typed reason as the
            // presence status.
            Assert.Equal("alice@localhost", toCarol.From.Bare);
            Assert.Equal("alice from head office", toCarol.Status);
            // Carol approves; in alice's roster that gives subscription to, meaning alice sees
            // carol's presence but not the reverse, and a notice records carol's agreement.
            carol.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.subscribed });
            Assert.True(WaitFor(() => Friend.All.ContainsKey("carol@localhost") && Friend.All["carol@localhost"].Subscription == SubscriptionType.to));
            Assert.True(WaitFor(() => NotifyMessageBox.Instance.ToArray().OfType<ReplySubscribeMessage>().Any(m => m.SenderJid.User == "carol" && m.Result == ReplyResult.Agree)));

            // A throwaway form hosts the request list so it is created and shown; both are
            // disposed at the end of the block.
            using (RequestUserControl requests = new RequestUserControl())
            using (Form box = new Form())
            {
                box.Controls.Add(requests);
                box.Show();
                bob.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.subscribe });
                Assert.True(WaitFor(() => NotifyMessageBox.Instance.ToArray().OfType<SubscribeMessage>().Any(m => m.SenderJid.User == "bob")));
                // The list fills from the notice box; selecting bob's one entry and approving must
                // send subscribed to bob, empty the list and add bob to the roster.
                ListBox list = Find<ListBox>(requests, l => true);
                Assert.True(WaitFor(() => list.Items.Count == 1));
                list.SelectedIndex = 0;
                Click(requests, "同意");
                Assert.True(WaitFor(() => toBob != null && list.Items.Count == 0));
                Assert.True(WaitFor(() => Friend.All.ContainsKey("bob@localhost")));
            }
            // Bob approves the counter-request, then deletes alice: neither is an answer to a request
            // of alice's, so no notice (a request of his, handled after both, marks their turn).
            bob.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.subscribed });
            bob.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.unsubscribed });
            bob.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.subscribe });
            Assert.True(WaitFor(() => NotifyMessageBox.Instance.ToArray().OfType<SubscribeMessage>().Any(m => m.SenderJid.User == "bob")));
            Assert.DoesNotContain(NotifyMessageBox.Instance.ToArray().OfType<ReplySubscribeMessage>(), m => m.SenderJid.User == "bob");
            // The friend group counts who is online.
            using (FriendTreeView tree = new FriendTreeView())
            {
                tree.BuildTree();
                // An empty Presence is an available presence, which makes carol online in alice's
                // view before the caption is read.
                carol.Send(new Presence());
                Assert.True(WaitFor(() => Friend.All["carol@localhost"].Chatter.IsOnline));
                string online = tree.Nodes[0].Text;
                carol.Close();
                Assert.True(WaitFor(() => tree.Nodes[0].Text != online));
            }
            bob.Close();
        }

        [Fact]
        public void AFriendRequestStillOpenAtLogInIsDroppedWhenRefusedAndItsRefusalListedAmongTheNoticesButACounterRequestsApprovalIsNot()
        {
            // Starts from a loaded roster, since this test resets and reloads it twice.
            Assert.True(WaitFor(() => Friend.AllInited));
            Presence toDave = null;
            // Keeps the last subscribe presence dave receives, which confirms that the earlier
            // session's request got through.
            XmppClientConnection dave = Login("dave", p => toDave = p.Type == PresenceType.subscribe ? p : toDave);
            // Alice asked dave from a run of the program that has ended; this run reads it from the first roster.
            XmppClientConnection earlier = fixture.Connect("alice", c => { });
            earlier.PresenceManager.Subscribe(new Jid("dave@localhost"), "hello dave");
            Assert.True(WaitFor(() => toDave != null));
            earlier.Close();
            // Clearing AllInited before RequestFriends makes the next wait see this reload finish
            // rather than the earlier one; dave then sits in the roster with the request pending.
            Friend.AllInited = false;
            ManagerFacade.FriendManager.RequestFriends();
            Assert.True(WaitFor(() => Friend.AllInited && Friend.All.ContainsKey("dave@localhost")));
            // Dave refuses: the pending entry must become a single Refuse notice and leave the
            // roster.
            dave.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.unsubscribed });
            Assert.True(WaitFor(() => NotifyMessageBox.Instance.ToArray().OfType<ReplySubscribeMessage>().Any(m => m.SenderJid.User == "dave")));
            ReplySubscribeMessage reply = NotifyMessageBox.Instance.ToArray().OfType<ReplySubscribeMessage>().Single(m => m.SenderJid.User == "dave");
            Assert.Equal(ReplyResult.Refuse, reply.Result);
            Assert.False(Friend.All.ContainsKey("dave@localhost"));
            // The notice list is checked without being shown; the item's Value must be the very
            // notice object found above.
            using (NoticeUserControl notices = new NoticeUserControl())
            {
                Assert.Contains(Find<ListBox>(notices, l => true).Items.Cast<Common.ListItem>(), i => i.Value == reply && i.Label.EndsWith("(dave)拒绝了您的好友请求。"));
            }
            // Alice approves dave's own request; her counter-request is still open at the next log-in,
            // and dave's approval of it answers no request of hers (his deletion after it marks its turn).
            dave.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.subscribe });
            // Assigned inside the condition, so the found request is kept once WaitFor succeeds.
            SubscribeMessage request = null;
            Assert.True(WaitFor(() => (request = NotifyMessageBox.Instance.ToArray().OfType<SubscribeMessage>().FirstOrDefault(m => m.SenderJid.User == "dave")) != null));
            // The notice is removed and the request approved through FriendManager, not through
            // the request list; afterwards dave has subscription from, with alice's own request
            // still asked.
            NotifyMessageBox.Instance.Remove(request);
            ManagerFacade.FriendManager.ApproveSubReqAndAddFriend(request.SenderJid, request.SenderName, null, null);
            Assert.True(WaitFor(() => Friend.All.ContainsKey("dave@localhost") && Friend.All["dave@localhost"].Subscription == SubscriptionType.from
                && Friend.All["dave@localhost"].FriendS.Ask == AskType.subscribe));
            // Reloading the roster again puts alice's open counter-request in the state read at
            // log-in before dave answers it.
            Friend.AllInited = false;
            ManagerFacade.FriendManager.RequestFriends();
            Assert.True(WaitFor(() => Friend.AllInited));
            dave.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.subscribed });
            dave.Send(new Presence { To = new Jid("alice@localhost"), Type = PresenceType.unsubscribed });
            Assert.True(WaitFor(() => !Friend.All.ContainsKey("dave@localhost")));
            // Once dave has left the roster both stanzas have been handled, so no Agree notice
            // from dave may exist.
            Assert.DoesNotContain(NotifyMessageBox.Instance.ToArray().OfType<ReplySubscribeMessage>(), m => m.SenderJid.User == "dave" && m.Result == ReplyResult.Agree);
            dave.Close();
        }

        [Fact]
        public void APrivateGroupAndContactAreAddedWithTheirMenusAndTheSharedContactBecomesPublic()
        {
            // Eight hex characters from a new GUID make the names unique, so the Single lookups
            // below match only what this run creates.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            // Opened through SingletonFormManager; its text box takes the group name, and the
            // button creates the group.
            PrivateGroupForm groupForm = SingletonFormManager<PrivateGroupForm>.Show(null);
            Find<TextBox>(groupForm, t => true).Text = "Friends " + tag;
            Click(groupForm, "确定(&O)");
            // Single fails if the name is missing or duplicated; a new group must offer renaming
            // in its menu and hold no contacts.
            PrivateContactGroup group = ContactManagerFacade.PrivateContactGroupManager.GetAll().Single(g => g.Name == "Friends " + tag);
            Assert.Contains(new ContactObjectMenuItems(group).GetMenuItems(), i => i.Text == "重命名分组");
            Assert.Empty(group.ItemsProxy.GetValues());

            // Created directly through the manager with this group as its only group, so it shows
            // up in the group's items and its menu offers sharing.
            ContactManagerFacade.PrivateContactManager.Create(new BaseInfo("Frank " + tag, "fk", Enums.Sex.Male, null, null, null),
                new ContactInfo("frank@example.com", null, null, null, "13911112222"), new PositionInfo("Buyer", null, "Acme", null, null, null), new[] { group });
            PrivateContact contact = ContactManagerFacade.PrivateContactManager.GetAll().Single(c => c.Name == "Frank " + tag);
            Assert.Contains(contact, group.ItemsProxy.GetValues());
            Assert.Contains(new ContactObjectMenuItems(contact).GetMenuItems(), i => i.Text == "共享联系人");

            // The company admin (here a plain connection) makes a public group in which everybody may add.
            XmppClientConnection bob = Login("bob", p => { });
            // Bob sends an iq set adding a public group and waits up to 10000 ms for a result;
            // alice's manager then learns of the group from the server.
            IqBase<PublicContactGroupQuery> iq = new IqBase<PublicContactGroupQuery>(IqType.set);
            iq.Query.AddItem(new PublicContactGroupS { Name = "Shared " + tag, Weight = 11 * 13 * 17 });
            Assert.Equal(IqType.result, bob.IqGrabber.SendIq(iq, 10000).Type);
            Assert.True(WaitFor(() => ContactManagerFacade.PublicContactGroupManager.GetAll().Any(g => g.Name == "Shared " + tag)));

            // Checking the group by name in the combo box and confirming copies the private
            // contact into it as a public contact, keeping its name and mobile number.
            using (ShareContactForm share = new ShareContactForm(contact))
            {
                share.Show();
                Find<CheckBoxComboBox>(share, c => true).CheckBoxItems["Shared " + tag].Checked = true;
                Click(share, "确定(&O)");
            }
            Assert.Contains(ContactManagerFacade.PublicContactManager.GetAll(), c => c.Name == "Frank " + tag && c.Mobile == "13911112222");
            bob.Close();
        }

        [Fact]
        public void AnSmsIsSentThroughTheServerLoggedLocallyAndTheBalanceDrops()
        {
            // SMSForm.Instance is the shared window; DeleteInstance at the end drops it, so later
            // uses build a new one.
            SMSForm form = SMSForm.Instance;
            // End in the still empty receiver box is taken without a fault.
            typeof(ContactTextBox).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<ContactTextBox>(form, b => true), new object[] { new KeyEventArgs(Keys.End) });
            form.SetContact(Colleague.GetColleague("bob@localhost"));
            form.SetSmsContent = "Meeting at ten";
            form.Show();
            Label balance = null;
            // The balance label appears once the server answers; its caption is a fixed prefix
            // followed by an integer, which is parsed into before.
            Assert.True(WaitFor(() => (balance = Find<Label>(form, l => l.Text.StartsWith("短信余额："))) != null));
            int before = int.Parse(balance.Text.Substring("短信余额：".Length));
            Click(form, "发送(&S)");
            Assert.True(WaitFor(() => Find<Label>(form, l => l.Text == "短信已发送。") != null));
            // One message to one receiver must lower the balance by exactly one; for example, 50
            // becomes 49.
            Assert.True(WaitFor(() => balance.Text == "短信余额：" + (before - 1)));
            // The send is logged locally: Single fails unless exactly one log has this content,
            // and the receiver list holds the number in angle brackets.
            SmsLog log = LogManagerFacade.SmsLogManager.FindAll().Single(l => l.MessageContent == "Meeting at ten");
            Assert.True(log.Sent);
            Assert.Contains("<13800000002>", log.Receivers);
            // Forwarding the logged message from the history while the SMS window is open brings that window forward.
            SmsManageControl history = new SmsManageControl();
            Form historyForm = new Form();
            historyForm.Controls.Add(history);
            historyForm.Show();
            typeof(SmsManageControl).GetMethod("BindDataToList", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(ICollection<SmsLog>) }, null)
                .Invoke(history, new object[] { new List<SmsLog> { log } });
            Find<ListView>(history, l => true).Items[0].Selected = true;
            typeof(SmsManageControl).GetMethod("tsm_forwardSms_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(history, new object[] { null, EventArgs.Empty });
            // Forwarding must reuse the open window rather than build a second instance, and must
            // leave it visible.
            Assert.Same(form, SMSForm.Instance);
            Assert.True(form.Visible);
            historyForm.Close();
            // The log is removed by Id and the window instance dropped, so later tests start
            // without them.
            LogManagerFacade.SmsLogManager.Remove(log.Id);
            SMSForm.DeleteInstance();
        }
    }
}
