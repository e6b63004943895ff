/*
 * Tests alice's phone window by raising the SIP control's events in the order a call produces
 * them. After each event it checks the call state SoftPhone keeps, the controls shown, the agent's
 * line state and the call log. DialConnected takes an outgoing call through registration,
 * connecting, ringing and connection. The individual tests then hang up from either side, hold,
 * transfer, or handle incoming calls from their alert forms. AssertLogged requires each finished
 * call to appear as exactly one log row of the expected type, and the window and agent are
 * singletons shared by every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.Trees;
using AlvaLix.ControlLib.Tools.VOIP;
using AlvaLix.ControlLib.Tools.VOIP.Control;
using AlvaLix.Entities;
using AlvaLix.Enums;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Tools.History;
using AlvaLix.Tools.VOIP;
using AxMiriTra;
using Xunit;

namespace AlvaLix.Tests
{
    /// <summary>
    /// Alice's phone window (ServiceFixture logs her in); the SIP control's events are raised by the tests.
    /// </summary>
    [Collection("Session")]
    public class PhoneTests
    {
        /// <summary>
        /// Both fields come from the one SIPForm2 instance, so all tests in the class work on the
        /// same window and agent.
        /// </summary>
        private readonly SIPForm2 form = SIPForm2.Instance;
        /// <summary>
        /// Single requires the form to hold exactly one agent control among its top-level controls.
        /// </summary>
        private readonly AxZalvinorSIPUserAgentOCX agent = SIPForm2.Instance.Controls.OfType<AxZalvinorSIPUserAgentOCX>().Single();

        /// <summary>
        /// Requesting the fixture makes xUnit create it, logging alice in, before this class is
        /// constructed and its field initializers touch SIPForm2.Instance.
        /// </summary>
        public PhoneTests(ServiceFixture fixture) { }

        private void Raise(string name, object e) { agent.RaiseEvent(name, e); }

        /// <summary>
        /// Flattens a tree depth-first, parent before children, so a node at any depth can be
        /// selected.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes) { return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes))); }

        /// <summary>
        /// Yields every descendant control, parent before children, because the phone controls sit
        /// inside nested containers.
        /// </summary>
        private static IEnumerable<Control> All(Control c) { return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x))); }

        private OneToOneCall DialConnected(string no)
        {
            // Registration is raised first so the phone is ready to dial. The call is then read
            // from CurrentCall, and its LineNo ties each later event to it.
            Raise("OnSuccessToRegister", EventArgs.Empty);
            form.DialCall(null, no);
            OneToOneCall call = SoftPhone.Instance.CurrentCall;
            // Each event is checked against the status it produces: connecting gives DIALING, a
            // 180 Ringing provisional response gives OUTRUNING, and connected gives CALLING.
            Raise("OnConnecting", new _DZalvinorSIPUserAgentOCXEvents_OnConnectingEvent { lineNo = call.LineNo });
            Assert.Equal(PhoneStatus.CallStatus.DIALING, call.CallStatus);
            Raise("OnProvisionalResponse", new _DZalvinorSIPUserAgentOCXEvents_OnProvisionalResponseEvent { lineNo = call.LineNo, statusCode = 180, reasonPhrase = "Ringing" });
            Assert.Equal(PhoneStatus.CallStatus.OUTRUNING, call.CallStatus);
            Raise("OnSuccessToConnect", new _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEvent { lineNo = call.LineNo });
            Assert.Equal(PhoneStatus.CallStatus.CALLING, call.CallStatus);
            return call;
        }

        /// <summary>The hang-up button of the call list, which goes through the window's key event centre.</summary>
        private void HangUp() { All(form).OfType<PhoneCallListControl>().Single().HangupCallEvent(); }

        /// <summary>The call is logged once, with its type.</summary>
        private void AssertLogged(string no, CallType type)
        {
            // Assert.Single with a filter fails when the number has no row or more than one, so a
            // call logged twice is caught. A positive SId shows the row was stored.
            ICallLog log = Assert.Single(LogManagerFacade.CallLogManager.Dao.GetRecentCallLog(), l => l.ContactPhone == no);
            Assert.Equal(type, log.CallType);
            Assert.True(log.SId > 0);
        }

        [Fact]
        public void ThePhoneRegistersMySipAccountAtLogInAndTheSipEngineRefusesTheLicenceKey()
        {
            // Assert.Same requires the phone to hold the very account object from the session.
            Assert.Same(ManagerFacade.SessionManager.Myself.SipAccount, SoftPhone.Instance.SipAccount);
            // The agent reports LicenceRefused, and the registration label then shows the MSG133
            // resource message.
            Assert.Equal(AxZalvinorSIPUserAgentOCX.LicenceRefused, agent.GetZalvinorObjectError());
            Assert.Equal(AppMessage.GetMessage(Resources.MSG133), form.Controls.Find("lb_regStr", true).Single().Text);
        }

        [Fact]
        public void ADialledCallRingsConnectsAndIsLoggedWhenTheOtherSideHangsUp()
        {
            OneToOneCall call = DialConnected("8002");
            Assert.Equal(CallType.Outgoing, call.CallType);
            // The detail control is visible while the call is up. After the remote disconnect the
            // call list is empty and the main control is visible again.
            Assert.True(All(form).OfType<PhoneCallDetailControl>().Single().Visible);
            Raise("OnDisconnectCall", new _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEvent { lineNo = call.LineNo });
            Assert.Empty(SoftPhone.Instance.CallList);
            Assert.True(All(form).OfType<PhoneMainControl>().Single().Visible);
            AssertLogged("8002", CallType.Outgoing);
        }

        [Fact]
        public void AnIncomingCallIsAnsweredFromItsAlertAndLoggedWhenHungUp()
        {
            // Registration is raised before the incoming call, as in DialConnected.
            Raise("OnSuccessToRegister", EventArgs.Empty);
            Raise("OnIncomingCall", new _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEvent { callId = "in-1", userName = "8003" });
            // The alert form for an incoming call is kept in IncomingFormList under its callId.
            var alert = (IncomingCallForm)form.IncomingFormList["in-1"];
            ((Button)alert.Controls.Find("btn_accept", false).Single()).PerformClick();
            // Accepting removes the alert from the list, makes an IncomingCall current and
            // occupies its line on the agent.
            Assert.False(form.IncomingFormList.ContainsKey("in-1"));
            var call = Assert.IsType<IncomingCall>(SoftPhone.Instance.CurrentCall);
            Assert.True(agent.IsLineBusy(call.LineNo));
            Raise("OnSuccessToConnect", new _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEvent { lineNo = call.LineNo });
            // Hanging up from the call list empties it, frees the line and logs the call as
            // Incoming.
            HangUp();
            Assert.Empty(SoftPhone.Instance.CallList);
            Assert.False(agent.IsLineBusy(call.LineNo));
            AssertLogged("8003", CallType.Incoming);
        }

        [Fact]
        public void ARefusedAndAMissedIncomingCallAreLoggedOnceAsNotAnsweredAndListedAmongTheMissedCalls()
        {
            Raise("OnSuccessToRegister", EventArgs.Empty);
            Raise("OnIncomingCall", new _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEvent { callId = "in-2", userName = "8007" });
            var alert = (IncomingCallForm)form.IncomingFormList["in-2"];
            // The refuse button is found by its text.
            alert.Controls.OfType<Button>().Single(b => b.Text == "拒接").PerformClick();
            Assert.False(form.IncomingFormList.ContainsKey("in-2"));
            // The caller gives up before it is answered.
            Raise("OnIncomingCall", new _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallEvent { callId = "in-3", userName = "8008" });
            // A ringing stop for a call never answered logs it as not answered, with no button
            // pressed.
            Raise("OnIncomingCallRingingStop", new _DZalvinorSIPUserAgentOCXEvents_OnIncomingCallRingingStopEvent { callId = "in-3" });
            AssertLogged("8007", CallType.IncomingNotAnswer);
            AssertLogged("8008", CallType.IncomingNotAnswer);
            // The missed call's TalkTime must be recent, later than five minutes before the check.
            Assert.True(LogManagerFacade.CallLogManager.Dao.GetRecentCallLog(CallType.IncomingNotAnswer).Single(l => l.ContactPhone == "8008").TalkTime > DateTime.Now.AddMinutes(-5));

            PhoneCallLogControl phoneLog = All(form).OfType<PhoneCallLogControl>().Single();
            // OnClick is protected on Control, so it is invoked by reflection on
            // btn_notAnswerCallLog to switch the log control to the not-answered calls.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(All(phoneLog).OfType<WinFormControl.ButtonTab>().Single(b => b.Name == "btn_notAnswerCallLog"), new object[] { EventArgs.Empty });
            // Only 8007 and 8008 are compared, after sorting, because earlier calls may share the
            // list.
            Assert.Equal(new[] { "8007", "8008" }, All(phoneLog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>()
                .Select(r => ((ICallLog)r.Tag).ContactPhone).Where(n => n == "8007" || n == "8008").OrderBy(n => n));

            MessageManageForm history = MessageManageForm.Instance;
            history.Show();
            // The history window's call-log button is found by its text among the buttons in its
            // flow panels.
            history.Controls.OfType<FlowLayoutPanel>().SelectMany(p => p.Controls.OfType<Button>()).Single(b => b.Text == "通话记录").PerformClick();
            MsgManageTypeTreeView tree = All(history).OfType<MsgManageTypeTreeView>().Single();
            // Selecting the VOIP node keyed by IncomingNotAnswer should list the same two calls.
            tree.SelectedNode = AllNodes(tree.Nodes).OfType<MessageManageTypeNode>().Single(n => n.HistoryType == HistoryEnum.HistoryType.VOIP && Equals(n.Key, CallType.IncomingNotAnswer));
            Assert.Equal(new[] { "8007", "8008" }, All(history).OfType<ListView>().Single().Items.Cast<ListViewItem>()
                .Select(i => ((ICallLog)i.Tag).ContactPhone).Where(n => n == "8007" || n == "8008").OrderBy(n => n));
            history.Close();
        }

        [Fact]
        public void HoldTogglesTheCurrentCallBetweenHoldAndTalking()
        {
            OneToOneCall call = DialConnected("8004");
            // Hold toggles the current call. The first call sets IsHold and HOLD, and the second
            // returns the call to CALLING.
            SoftPhone.Instance.Hold();
            Assert.True(call.IsHold);
            Assert.Equal(PhoneStatus.CallStatus.HOLD, call.CallStatus);
            SoftPhone.Instance.Hold();
            Assert.Equal(PhoneStatus.CallStatus.CALLING, call.CallStatus);
            HangUp();
            AssertLogged("8004", CallType.Outgoing);
        }

        [Fact]
        public void ATransferCallsTheExtensionHoldsTheCallerAndJoinsBothOnHangUp()
        {
            OneToOneCall caller = DialConnected("8005");
            // TRANSFER selects the transfer path used when the station form's OK is clicked.
            form.TransferType = TransferType.TRANSFER;
            TransferStationForm station = TransferStationForm.Instance;
            station.Show();
            // txt_extNo takes the extension the caller is transferred to.
            station.Controls.Find("txt_extNo", false).Single().Text = "8006";
            ((Button)station.Controls.Find("btn_ok", false).Single()).PerformClick();
            // Dialling the extension makes a TransferCall the current call and puts the first call
            // on hold.
            var transfer = Assert.IsType<TransferCall>(SoftPhone.Instance.CurrentCall);
            Assert.True(caller.IsHold);
            Raise("OnSuccessToConnect", new _DZalvinorSIPUserAgentOCXEvents_OnSuccessToConnectEvent { lineNo = transfer.LineNo });
            // Hanging up the connected transfer leaves neither line busy on the agent. The
            // disconnects that follow for both lines must leave no calls.
            HangUp();
            Assert.False(agent.IsLineBusy(caller.LineNo) || agent.IsLineBusy(transfer.LineNo));
            Raise("OnDisconnectCall", new _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEvent { lineNo = caller.LineNo });
            Raise("OnDisconnectCall", new _DZalvinorSIPUserAgentOCXEvents_OnDisconnectCallEvent { lineNo = transfer.LineNo });
            Assert.Empty(SoftPhone.Instance.CallList);
            // Only the dialled extension, 8006, is checked, as an Outgoing entry.
            AssertLogged("8006", CallType.Outgoing);
        }
    }
}
