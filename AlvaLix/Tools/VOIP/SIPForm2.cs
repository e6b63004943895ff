/*
 * Runs a single softphone window on top of the shared SoftPhone engine. It builds the SDK wrapper
 * around a hidden ActiveX SIP agent and subscribes to the engine's registration, call-status,
 * current-call and incoming-call events. It also subscribes to the user's online-state changes:
 * going offline powers the phone off, and any other state powers it on. Three stacked panels
 * (keypad, call detail, call log) send their events to EventProcessCenter, which blocks most
 * actions until registration has succeeded. Dialing passes through a chain of DialCall overloads
 * that clean and check the number, build a CallObject and pick an outside line. The call is then
 * dialed, added to a meeting or transferred, depending on TransferType. A one-second timer,
 * started only after a successful registration, updates the clock, re-registers periodically and
 * counts talk time.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Enums;
using AlvaLix.Services.Sys;
using AlvaLix.Util;
using AlvaLix.Hook;
using AlvaLix.ControlLib.Main;
using AlvaLix.Skin;
using AlvaLix.ControlLib.Tools.VOIP;
using AlvaLix.ControlLib.Tools.VOIP.Control;
using AlvaLix.Common;
using AlvaLix.Resource;
using AlvaLix.Services;
using AlvaLix.Setting;
using AlvaLix.Xmpp.Protocol.Iq.Voip;

namespace AlvaLix.Tools.VOIP
{
	/// <summary>
	/// Singleton form reached only through Instance; Call(HookArgs) is its hook entry point.
	/// </summary>
	public class SIPForm2 : SIPFormBase, HookCallable
	{
		

		/// <summary>
		/// Raised with the registration result from SipRegisterEvent, and with false from PowerOff.
		/// </summary>
		public event RegisterHandler RegisterEvent;		
		
		/// <summary>
		/// Backing field for Instance; it is replaced once the form has been disposed.
		/// </summary>
		private static SIPForm2 instance;		
		private UserServerSetting serverSetting;		
		/// <summary>
		/// Number of counted timer ticks between re-registrations; each tick is 1000 ms, so with 10
		/// this is about ten seconds.
		/// </summary>
		private readonly int timerRegisterTime;		
		private TransferType transferType;		
		/// <summary>
		/// Ticks counted toward timerRegisterTime; reset to 0 when the limit is reached.
		/// </summary>
		private int registerTimerCount;
		
		/// <summary>
		/// Maps an incoming call id to its IncomingCallForm; filled in IncomingAlertEvent and
		/// emptied in IncomingHangupEvent.
		/// </summary>
		private Hashtable incomingFormList;
		private IContainer components;
		private PhoneCallDetailControl phoneCallDetailControl1;
		private System.Windows.Forms.Timer timer1;
		private PhoneCallLogControl phoneCallListControl1;
		/// <summary>
		/// Hidden 10x10 ActiveX SIP agent, handed by ref to PhoneSdkFunZalvinorImpl.
		/// </summary>
		private AxMiriTra.AxZalvinorSIPUserAgentOCX ZalvinorSipAgent;
		private PhoneMainControl phoneMainControl1;
		/// <summary>
		/// Read straight from the SoftPhone singleton; the form keeps no registration state of its
		/// own.
		/// </summary>
		public PhoneStatus.SipRegisterState RegisterState
		{
			get
			{
				return SoftPhone.Instance.RegisterState;
			}
		}

		public static SIPForm2 Instance
		{
			get
			{
				// A user close is cancelled and only hides the form, so a new instance is built
				// only after disposal by other means.
				if (instance == null || instance.IsDisposed)
				{
					instance = new SIPForm2();
				}
				return instance;
			}
		}

		public Hashtable IncomingFormList
		{
			get
			{
				return incomingFormList;
			}
			set
			{
				incomingFormList = value;
			}
		}

		public TransferType TransferType
		{
			get { return transferType; }
			set { transferType = value; }
		}
		#region Structor
		/// <summary>
		/// Private so that all access goes through Instance. InitializeComponent must run before
		/// the SDK wrapper is built, because it creates ZalvinorSipAgent, which is passed by ref.
		/// </summary>
		private SIPForm2()
		{
            // Read once; SipRegisterEvent uses it to decide on call forwarding.
            serverSetting = ManagerFacade.MyProfileManager.SettingFromServer;            
            timerRegisterTime = 10;
			InitializeComponent();			
			incomingFormList = new Hashtable();

			SoftPhone.SdkFun = new PhoneSdkFunZalvinorImpl(ref ZalvinorSipAgent);
			
			InitEventHanlder();

			// The date is formatted with the long date pattern of the current UI language's
			// culture.
			System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(LanguageManager.CurrentLanguageName);
			phoneMainControl1.SetDate(DateTime.Today.ToString(culture.DateTimeFormat.LongDatePattern));

			// Picking a target in the transfer station window comes back here as
			// TransferStationEvent.
			TransferStationForm.Instance.TransferStationEvent += new TransferStationHander(TransferStationEvent);
			// My status was set at log-in, before this form subscribed: the phone follows it from here.
			if (ManagerFacade.SessionManager.Myself.IsOnline)
			{
				// OnStateChanged reads only NewStatus, so the Offline old status just fills the
				// argument.
				OnStateChanged(this, new OnlineStatusEventArgs(OnlineStatus.Offline, ManagerFacade.SessionManager.Myself.OnlineState));
			}
		}

		private void InitEventHanlder()
		{
			// SoftPhone.Instance is shared, so each new form instance adds its own set of
			// handlers.
			SoftPhone.Instance.SipRegisterEvent += new SipRegisterHandler(SipRegisterEvent);
			SoftPhone.Instance.CallStatusChangeEvent += new CallStatusChangeHandler(CallStatusChangeEvent);
			SoftPhone.Instance.CurrentCallChangeEvent += new CurrentCallChangeHandler(CurrentCallChangeEvent);
			SoftPhone.Instance.IncomingAlertEvent += new IncomingAlertHandler(IncomingAlertEvent);
			SoftPhone.Instance.IncomingHangupEvent += new IncomingHangupHandler(IncomingHangupEvent);
			
			ManagerFacade.SessionManager.Myself.OnStateChanged += new EventHandler<OnlineStatusEventArgs>(OnStateChanged);

			// All three panels feed the same dispatcher, EventProcessCenter.
			phoneMainControl1.MainKeyBoardEvent += new MainKeyBoardControlHandler(MainKeyBoardEvent); ;
			phoneCallDetailControl1.CallDetailKeyBoardEvent += new CallDetailKeyBoardControlHandler(CallDetailKeyBoardEvent);
			phoneCallListControl1.PhoneCallListEvent += new PhoneCallListHandler(PhoneCallListEvent);
		}
		#endregion
		#region Message
		/// <summary>
		/// A user close is always cancelled. The window is hidden only if FormClosingValidate
		/// allows it, and the keypad panel is restored first so the next showing starts there.
		/// Other close reasons are not intercepted.
		/// </summary>
		private void SIPForm2_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing)
			{
				if (FormClosingValidate())
				{
					if (!phoneMainControl1.Visible)
					{
						BackMainForm();
					}
					this.Visible = false;
				}
				e.Cancel = true;
			}
		}
		#endregion
		#region Public Method

		#region FormClose
		/// <summary>
		/// With no calls, returns true. With calls, asks for confirmation and hangs everything up
		/// on Yes, but still returns false, so the window stays visible.
		/// </summary>
		public bool FormClosingValidate()
		{
			bool ret = true;

			string msgParam = string.Format(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG084), Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG085));

			if (SoftPhone.Instance.CallList.Count > 0)
			{
				// The second message is used when at least one call is still in CALLING status.
				if(!GetAllLineTalkingState()){
					msgParam = string.Format(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG084), Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG086));
				}
				ret = MessageBoxHelper.Confirm(Instance, msgParam) == DialogResult.Yes;
				
				if (ret)
				{
					HangupAllCall();
				}
				ret = false;
			}
			else
			{
				return true;
			}
			return ret;
		}
		
		/// <summary>
		/// Returns false as soon as any call has CALLING status; returns true otherwise, including
		/// for an empty call list.
		/// </summary>
		public bool GetAllLineTalkingState()
		{
			foreach (OneToOneCall call in SoftPhone.Instance.CallList.Values)
			{
				 if (call.CallStatus == PhoneStatus.CallStatus.CALLING)
                {
                    return false;
                }
			}
			return true;
		}
		#endregion
		
		/// <summary>
		/// The account must be set before PowerOn; the status text stays until SipRegisterEvent
		/// replaces it on failure.
		/// </summary>
		public void PowerOn(SipAccount account)
		{
			SoftPhone.Instance.SipAccount = account;
			SoftPhone.Instance.PowerOn();
			phoneMainControl1.SetRegisterStr(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG133));
		}
		#endregion

		#region Private Method
		private void HangupAllCall()
		{
			// The index is not used: Hangup always acts on SoftPhone's current call, and Count is
			// re-read on each pass.
			for (int i = 0; i < SoftPhone.Instance.CallList.Count; i++)
			{			
				Hangup();
			}
			// Looping over a copy of the keys lets the Hashtable change during the loop without
			// breaking enumeration.
			string[] keys = new string[SoftPhone.Instance.IncomingList.Count];
			SoftPhone.Instance.IncomingList.Keys.CopyTo(keys, 0);

			foreach (string key in keys)
			{
				IncomingCall noIce = SoftPhone.Instance.IncomingList[key] as IncomingCall;
				// The first entry that is not an IncomingCall ends the loop, so any remaining keys
				// are skipped.
				if (noIce == null)
				{
					break;
				}
				noIce.RejectCall();
				noIce.HangupRelationCall();
			}
		}
		
		/// <summary>
		/// Order matters here. The timer stops first so no re-registration tick fires while
		/// shutting down. Open side windows are closed before calls are hung up, then the engine is
		/// powered off and its state reset to NONE before listeners are told.
		/// </summary>
		private void PowerOff()
		{
			timer1.Enabled = false;
			this.Visible = false;			
			TransferStationForm.Instance.Close();
			if(phoneMainControl1.getSelectContactForm != null)
			{ phoneMainControl1.getSelectContactForm.Close(); }
			
			HangupAllCall();
			TransferType = TransferType.NONE;
			
			SoftPhone.Instance.PowerOff();

			SoftPhone.Instance.RegisterState = PhoneStatus.SipRegisterState.NONE;
			if (RegisterEvent != null)
			{
				RegisterEvent(false);
			}
			phoneMainControl1.SetRegisterStr(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG238));
		}
		#endregion

		#region SoftPhone Event
		/// <summary>
		/// The title shows the company short name and extension on either outcome. Clearing
		/// IsRegistering lets the timer count toward the next re-registration again.
		/// </summary>
		private void SipRegisterEvent(bool regStatus)
		{
			this.Text = ManagerFacade.SystemManager.ServerArgs.CompanyShortName +" "+ SoftPhone.Instance.SipAccount.Ext;
			SoftPhone.Instance.IsRegistering = false;
			if (regStatus)
			{
				timer1.Enabled = true;
				// In switch mode bound to a desk phone, calls are forwarded to the configured desk
				// phone as soon as registration succeeds.
				if (serverSetting.BindingMode == BindMode.SwitchMode && serverSetting.BindType == BindType.BindDeskPhone)
				{
					SoftPhone.Instance.ForwardCall(true, serverSetting.DesktopPhone);
				}
				LogManager.AddInfo("success receive register event.");

			}
			else
			{
				phoneMainControl1.SetRegisterStr(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG134));
			}
			if (RegisterEvent != null)
			{
				RegisterEvent(regStatus);
			}
		}

		private void CallStatusChangeEvent(int lineNo)
		{
			// An unknown line number gives null, and the event is ignored.
			OneToOneCall call = SoftPhone.Instance.CallList[lineNo] as OneToOneCall;
			if (call == null)
			{
				return;
			}
			
			// When the last calling entry ends, TransferStation toggles the transfer window, which
			// hides it if it is visible in normal state. The transfer mode is then reset and the
			// keypad shown again.
			if (call.CallStatus == PhoneStatus.CallStatus.CALLEND)
			{
				phoneCallDetailControl1.DelCallFormCallDetail(call);
				if (phoneCallDetailControl1.GetCallingCount() == 0)
				{
					if (TransferStationForm.Instance.Visible)
					{
						TransferStation(TransferType);
					}
					TransferType = TransferType.NONE;
					phoneMainControl1.Visible = true;
					phoneCallDetailControl1.Visible = false;
				}
			}
			else
			{
				// Any other status brings the form and detail panel into view before the call's
				// row is updated.
				if (!this.Visible)
				{
					this.Visible = true;
				}
				if (!phoneCallDetailControl1.Visible)
				{
					phoneCallDetailControl1.Visible = true;
				}
				phoneCallDetailControl1.DialCallStatusChange(call);
			}
		}

		private void MainKeyBoardEvent(PhoneKeyBoardEventArgs args)
		{
			EventProcessCenter(args);
		}

		private void PhoneCallListEvent(PhoneKeyBoardEventArgs args)
		{
			EventProcessCenter(args);
		}

		private void CallDetailKeyBoardEvent(PhoneKeyBoardEventArgs args)
		{
			EventProcessCenter(args);
		}

		private void CurrentCallChangeEvent()
		{
			if (SoftPhone.Instance.CurrentCall != null)
			{
				ShowCallDetail();
				phoneCallDetailControl1.AddDialCall(SoftPhone.Instance.CurrentCall);
			}
		}

		/// <summary>
		/// Hashtable.Add throws if the same call id is already present.
		/// </summary>
		private void IncomingAlertEvent(IncomingCall inCall)
		{
			IncomingCallForm noif = new IncomingCallForm();

            noif.AddIncomlingCall(inCall);

			incomingFormList.Add(inCall.CallId, noif);			
		}

		private void IncomingHangupEvent(string callId)
		{
			// Both lookups happen before removal; the IncomingCall reference stays usable after it
			// leaves the table.
			IncomingCall ic = SoftPhone.Instance.IncomingList[callId] as IncomingCall;
			IncomingCallForm paoncf = incomingFormList[callId] as IncomingCallForm;
			
			SoftPhone.Instance.IncomingList.Remove(callId);
			incomingFormList.Remove(callId);
			
			if (paoncf != null)
			{
				paoncf.Close();
			}
			// Only a call never answered is written here; an answered one is written when it is
			// hung up, and meeting calls not at all.
			if (ic.CallType == CallType.IncomingNotAnswer)
			{
				ic.InsertCallData();
			}
			// The dial tone is stopped in every case, answered or not.
			SoftPhone.Instance.StopDialTone();			
		}
		#endregion

		#region Contact Status Change
		/// <summary>
		/// Ignored when the user has no SIP account or no call permission. Any non-offline status
		/// powers on only if registration has not already succeeded.
		/// </summary>
		private void OnStateChanged(object sender, OnlineStatusEventArgs e)
		{
			if (ManagerFacade.SessionManager.Myself.SipAccount == null || !ManagerFacade.PermissionManager.Functions.AllowCall)
			{
				return;
			}
			if (e.NewStatus == OnlineStatus.Offline)
			{
				// Power-off is marshalled to the UI thread when the event arrives off that thread.
				if (InvokeRequired)
				{
					BeginInvoke(new PowerOffDelegate(PowerOff));
				}
				else
				{
					PowerOff();
				}
			}
			else
			{
                if (SoftPhone.Instance.RegisterState != PhoneStatus.SipRegisterState.SUCCESS)
                {
                    PowerOn(ManagerFacade.SessionManager.Myself.SipAccount);
                }
			}
		}
		#endregion

		#region TransferStation Event
		/// <summary>
		/// Toggles the transfer window: hides it if it is visible and normal, otherwise docks it
		/// beside this form with a 10 px overlap.
		/// </summary>
		private void TransferStation(TransferType type)
		{
			TransferStationForm form = TransferStationForm.Instance;
			TransferType = type;
			form.BringToFront();

			if (form.Visible && form.WindowState == FormWindowState.Normal)
			{
				form.Visible = false;
			}
			else
			{
				Point p = Location;
			
				// Example: form at X=1700 and 250 wide, station 300 wide, work area 1920 wide.
				// Since 1700+250+300=2250>1920, the station goes on the left at
				// X=1700-300+10=1410.
				if(p.X + this.Width + form.Width > Screen.PrimaryScreen.WorkingArea.Width){
					form.Location = new Point(this.Location.X - form.Width + 10,this.Location.Y);
				}else{
					form.Location = new Point(this.Location.X + this.Width - 10, this.Location.Y);
				}
				form.Visible = true;
				form.WindowState = FormWindowState.Normal;
			}
		}

		/// <summary>
		/// Dials the chosen target using the current TransferType, then hides the station.
		/// </summary>
		private void TransferStationEvent(CallObject callObject)
		{
			DialCall(callObject);
			TransferStationForm.Instance.Visible = false;			
		}
		#endregion

		#region Call
		/// <summary>
		/// Uses the digits collected in the keyboard's Dtmf buffer as the number.
		/// </summary>
		public void DialCall()
		{
			DialCall(SoftPhone.Instance.KeyBoard.Dtmf);
		}
		
		private void DialCall(string phoneNo)
		{
			DialCall(null, phoneNo);
		}
		
		private void DialCall(CallObject callObject)
		{
			// Silently ignored while unregistered.
			if (SoftPhone.Instance.RegisterState != PhoneStatus.SipRegisterState.SUCCESS)
			{
				return;
			}
			
			bool isMobile = callObject.ValidateMobile();
			if (isMobile)
			{
				// ConfirmMobile returns false on Yes, so IsLocalMobile is true only when the user
				// did not answer Yes.
				callObject.IsLocalMobile = ConfirmMobile();
			}
			
			// When no outside line is set, the user picks one from the account's available lines;
			// cancelling warns and aborts the dial.
			if (!callObject.GetOutLineNo())
			{
				SelectOutLineNoForm selectOutLineNoForm = new SelectOutLineNoForm();
				selectOutLineNoForm.OutLineNo = SoftPhone.Instance.SipAccount.AvailableOutLines;
				DialogResult dlgResult = DialogFormManager.ShowDialog(selectOutLineNoForm);
				if (dlgResult == DialogResult.OK)
				{	
					callObject.OutNo = selectOutLineNoForm.OutLine;
				}
				else
				{
					MessageBoxHelper.ShowWarning(Instance,Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG118));
					return;
				}
			}
			
			// METTING adds the current call to the meeting before the new target. TRANSFER is
			// refused while the current call is still DIALING or OUTRUNING. The detail panel is
			// shown only when the switch completes.
			switch (TransferType)
			{
				case TransferType.NONE:
					SoftPhone.Instance.DialCall(callObject);
					break;
				case TransferType.METTING:
					SoftPhone.Instance.CallMeeting.AddCallToMeeting(SoftPhone.Instance.CurrentCall);
					SoftPhone.Instance.AddCallToMeeting(callObject);
					break;
				case TransferType.TRANSFER:
					if (SoftPhone.Instance.CurrentCall.CallStatus == PhoneStatus.CallStatus.DIALING || SoftPhone.Instance.CurrentCall.CallStatus == PhoneStatus.CallStatus.OUTRUNING)
					{
						MessageBoxHelper.ShowWarning(Instance, Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG173));
						return;
					}
					SoftPhone.Instance.TransferCall(callObject);
					break;
			}
			ShowCallDetail();
		}
		
		/// <summary>
		/// 拨号
		/// </summary>
		/// <param name="phoneNo"></param>
		public void DialCall(IContactObject contact, string phoneNo)
		{
			DialCall(contact, phoneNo, string.Empty);
		}
		
		/// <summary>
		/// 拨号
		/// </summary>
		/// <param name="phoneNo"></param>
		public void DialCall(IContactObject contact, string phoneNo, string eventId)
		{
			// Dashes are removed before validation, e.g. "010-1234" becomes "0101234".
			phoneNo = phoneNo.Replace("-", "");
			
			// An empty or non-matching number opens the call log instead of dialing.
			if (string.IsNullOrEmpty(phoneNo) || !CommonUtil.PhoneNoMatch(phoneNo))
			{
				ShowCallLog();
				return;
			}
			// A transfer target must pass ValidateTelephoneExt.
			if (!StringUtils.ValidateTelephoneExt(phoneNo) && TransferType == TransferType.TRANSFER)
			{
				MessageBoxHelper.ShowError(this, Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG239));
				return;
			}

			CallObject handleObject;
			if (contact != null)
			{
				handleObject = new CallObject(contact, phoneNo);
			}
			else
			{
				handleObject = new CallObject(phoneNo);
			}

			// The event id is set only when it is non-empty, so the overload without one leaves
			// EventId untouched.
			if (!string.IsNullOrEmpty(eventId))
			{
				handleObject.EventId = eventId;
			}

			DialCall(handleObject);
		}
		
		/// <summary>
		/// Hook拨号入口
		/// </summary>
		/// <param name="args"></param>
		public void Call(HookArgs args)
		{
			// Always shows and activates the form; with no ContactNo, nothing is dialed.
			if (!Visible)
			{
				Visible = true;
				Activate();
			}
			if (args.ContactNo != null)
			{
				IContact contact = null;
				if (!string.IsNullOrEmpty(args.ContactName))
				{
					// A name produces a TempContact; without one, the contact is null and
					// CallObject is built from the number alone.
					contact = new TempContact(args.ContactName);
				}
				DialCall(contact, args.ContactNo, args.EventId);
			}
		}
		
		private bool ConfirmMobile()
		{
			DialogResult ret = MessageBoxHelper.Confirm(this, Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG116));
			if (ret == DialogResult.Yes)
			{ 
				return false;
			}
			
			return true;
		}

			/// <summary>
			/// Clears the Dtmf buffer first. A TransferCall is submitted rather than hung up.
			/// </summary>
			private void Hangup()
			{
				SoftPhone.Instance.KeyBoard.Dtmf = string.Empty;
                if (SoftPhone.Instance.CurrentCall is TransferCall)
                {
					TransferCall tran = SoftPhone.Instance.CurrentCall as TransferCall;
					tran.SubmitTransferCall();
				}
				else
				{
					SoftPhone.Instance.HangupCall();
				}
			}

		#endregion

		#region Phone Control
		/// <summary>
		/// Exactly one panel is visible after each of these three methods; the log reloads its data
		/// every time it is shown.
		/// </summary>
		private void ShowCallLog()
		{
			phoneMainControl1.Visible = false;
			phoneCallDetailControl1.Visible = false;
			phoneCallListControl1.Visible = true;
			phoneCallListControl1.BindDataToList();
		}

		private void ShowCallDetail()
		{
			phoneMainControl1.Visible = false;
			phoneCallDetailControl1.Visible = true;
			phoneCallListControl1.Visible = false;
		}

		private void BackMainForm()
		{
			phoneMainControl1.Visible = true;
			phoneCallDetailControl1.Visible = false;
			phoneCallListControl1.Visible = false;
		}
		#endregion

		/// <summary>
		/// While not registered, only BACK and SHOWCALLLOG pass through. TRANSFER casts eventArg to
		/// TransferType, and the volume events parse eventArg with int.Parse, which throws on
		/// non-numeric text.
		/// </summary>
		private void EventProcessCenter(PhoneKeyBoardEventArgs args)
		{
			if (SoftPhone.Instance.RegisterState != PhoneStatus.SipRegisterState.SUCCESS 
				&& args.eventType != PhoneKeyBoardEventType.BACK 
				&& args.eventType != PhoneKeyBoardEventType.SHOWCALLLOG)
			{
				return;
			}
			switch (args.eventType)
			{
				case PhoneKeyBoardEventType.NUM:
					SoftPhone.Instance.DigitDTMF(args.eventArg.ToString());
					break;
				case PhoneKeyBoardEventType.DIAL:
					DialCall(args.eventArg.ToString());
					break;
				case PhoneKeyBoardEventType.DTMF:
					SoftPhone.Instance.KeyBoard.Dtmf = args.eventArg.ToString();
					break;
				case PhoneKeyBoardEventType.HANGUP:
					this.Hangup();
					break;
				case PhoneKeyBoardEventType.RECORD:
					SoftPhone.Instance.Record();
					break;
				case PhoneKeyBoardEventType.HOLD:
					SoftPhone.Instance.Hold();
					break;
				case PhoneKeyBoardEventType.TRANSFER:
					TransferStation((TransferType)args.eventArg);
					break;
				case PhoneKeyBoardEventType.MIC_MUTE:
					SoftPhone.Instance.MuteMic();
					break;
				case PhoneKeyBoardEventType.MIC_VOL_CONTROL:
					SoftPhone.Instance.SetMicVol(int.Parse(args.eventArg.ToString()));
					break;
				case PhoneKeyBoardEventType.SPK_MUTE:
					SoftPhone.Instance.MuteSpk();
					break;
				case PhoneKeyBoardEventType.SPK_VOL_CONTROL:
					SoftPhone.Instance.SetSpkVol(int.Parse(args.eventArg.ToString()));
					break;
				case PhoneKeyBoardEventType.SHOWCALLLOG:
					ShowCallLog();
					break;
				case PhoneKeyBoardEventType.BACK:
					BackMainForm();
					break;
			}
		}

		/// <summary>
		/// Runs every 1000 ms once registration has succeeded. The clock updates only while
		/// registered.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (SoftPhone.Instance.RegisterState == PhoneStatus.SipRegisterState.SUCCESS)
			{
				phoneMainControl1.SetTime(CommonUtil.builderFormatDate(SystemTimer.Now, CommonUtil.DateFormat.HHSS));
			}
			
			// Ticks are counted only while no registration is in progress; the tenth counted tick
			// calls TimerRegisterToProxy.
			if (!SoftPhone.Instance.IsRegistering)
			{
				registerTimerCount++;
				if (registerTimerCount >= timerRegisterTime)
				{
					registerTimerCount = 0;
					SoftPhone.Instance.TimerRegisterToProxy();
				}
			}
			
			foreach (OneToOneCall call in SoftPhone.Instance.CallList.Values)
			{
				// Talk time grows by one per tick, about one second, for CALLING, RECORD and HOLD
				// calls only.
				if (call.CallStatus == PhoneStatus.CallStatus.CALLING || call.CallStatus == PhoneStatus.CallStatus.RECORD || call.CallStatus == PhoneStatus.CallStatus.HOLD)
				{
					call.TalkTime = call.TalkTime + 1;
					phoneCallDetailControl1.SetCallTalkTime(call.LineNo);
				}
			}
		}
		
		/// <summary>
		/// Key presses go to the keypad control whichever panel is visible.
		/// </summary>
		private void SIPForm2_KeyDown(object sender, KeyEventArgs e)
		{
			phoneMainControl1.ReceiveKeyBoardInput(e);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The timer is stopped and disposed even when disposing is false.
			if (timer1!=null)
			{
				this.timer1.Stop();
				this.timer1.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// All three panels share position (6,30), and only the keypad starts visible. The size is
		/// fixed at 250x392 by equal minimum and maximum, and the ActiveX agent's state is restored
		/// from resources.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SIPForm2));
			timer1 = new System.Windows.Forms.Timer(components);
			phoneCallDetailControl1 = new PhoneCallDetailControl();
			phoneCallListControl1 = new PhoneCallLogControl();
			this.ZalvinorSipAgent = new AxMiriTra.AxZalvinorSIPUserAgentOCX();
			phoneMainControl1 = new PhoneMainControl();
			((System.ComponentModel.ISupportInitialize)(this.ZalvinorSipAgent)).BeginInit();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// phoneCallDetailControl1
			// 
			this.phoneCallDetailControl1.BackColor = System.Drawing.Color.Transparent;
			this.phoneCallDetailControl1.CurrentCall = null;
			this.phoneCallDetailControl1.Location = new System.Drawing.Point(6, 30);
			this.phoneCallDetailControl1.Name = "phoneCallDetailControl1";
			this.phoneCallDetailControl1.Size = new System.Drawing.Size(238, 358);
			this.phoneCallDetailControl1.TabIndex = 41;
			this.phoneCallDetailControl1.Visible = false;
			// 
			// phoneCallListControl1
			// 
			this.phoneCallListControl1.BackColor = System.Drawing.Color.Transparent;
			this.phoneCallListControl1.Location = new System.Drawing.Point(6, 30);
			this.phoneCallListControl1.Name = "phoneCallListControl1";
			this.phoneCallListControl1.Size = new System.Drawing.Size(238, 360);
			this.phoneCallListControl1.TabIndex = 42;
			this.phoneCallListControl1.Visible = false;
			// 
			// ZalvinorSipAgent
			// 
			this.ZalvinorSipAgent.Enabled = true;
			this.ZalvinorSipAgent.Location = new System.Drawing.Point(228, 86);
			this.ZalvinorSipAgent.Name = "ZalvinorSipAgent";
			this.ZalvinorSipAgent.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ZalvinorSipAgent.OcxState")));
			this.ZalvinorSipAgent.Size = new System.Drawing.Size(10, 10);
			this.ZalvinorSipAgent.TabIndex = 43;
			this.ZalvinorSipAgent.Visible = false;
			// 
			// phoneMainControl1
			// 
			this.phoneMainControl1.BackColor = System.Drawing.Color.Transparent;
			this.phoneMainControl1.Location = new System.Drawing.Point(6, 30);
			this.phoneMainControl1.Name = "phoneMainControl1";
			this.phoneMainControl1.Size = new System.Drawing.Size(239, 360);
			this.phoneMainControl1.TabIndex = 44;
			// 
			// SIPForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(250, 392);
			this.Controls.Add(this.phoneMainControl1);
			this.Controls.Add(this.ZalvinorSipAgent);
			this.Controls.Add(this.phoneCallListControl1);
			this.Controls.Add(this.phoneCallDetailControl1);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Location = new System.Drawing.Point(0, 0);
			this.MaximumSize = new System.Drawing.Size(250, 392);
			this.MinimumSize = new System.Drawing.Size(250, 392);
			this.Name = "SIPForm2";
			this.Text = "KIM Tel";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SIPForm2_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SIPForm2_KeyDown);
			this.Controls.SetChildIndex(this.phoneCallDetailControl1, 0);
			this.Controls.SetChildIndex(this.phoneCallListControl1, 0);
			this.Controls.SetChildIndex(this.ZalvinorSipAgent, 0);
			this.Controls.SetChildIndex(this.phoneMainControl1, 0);
			((System.ComponentModel.ISupportInitialize)(this.ZalvinorSipAgent)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
