/*
 * Runs the softphone as one shared object. It sends user actions such as dial, hang up, hold,
 * record, mute, volume, DTMF, transfer and forward to the static SDK wrapper, and turns the SDK's
 * PhoneEvent callbacks into updates of its call tables and raises its own events. Calls are kept
 * in callList, keyed by SDK line number, and LineIndex holds the same lines in the order they were
 * added. The server's binding settings decide whether a dial goes straight out or becomes a pair
 * of linked calls, joined either as a meeting or as a transfer. Tones and prompt waves start and
 * stop as call states change, and a finished call is logged before it is removed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using static AlvaLix.Enums.PhoneStatus;
using AlvaLix.Enums;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;

using AlvaLix.Services.Tools.VOIP;

using AlvaLix.Xmpp.Protocol.Iq.Voip;

using AlvaLix.Services;
using AlvaLix.Services.Sys;
using AlvaLix.Setting;
using AlvaLix.Util;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;


namespace AlvaLix.ControlLib.Tools.VOIP
{
    /// <summary>
    /// 电话控制台(为方便开发，临时放到ControlLib)
    /// </summary>
    public class SoftPhone
    {
        /// <summary>
        /// Created on the first read of Instance. The constructor reads SdkFun, so SdkFun must be
        /// assigned before that first read.
        /// </summary>
        private static SoftPhone instance;
        /// <summary>
        /// Static, so every SoftPhone shares one account. PowerOn registers with whatever account
        /// is set here, and SuccessToConnect reads its Server when saving mobile numbers.
        /// </summary>
        private static SipAccount sipAccount = null;
        private SipRegisterState registerState;
        private bool isRegistering = false;
        /// <summary>
        /// Every assignment in this class goes through the CurrentCall property, which raises
        /// CurrentCallChangeEvent. DelCall moves it to the earliest remaining line, or to null.
        /// </summary>
        private OneToOneCall currentCall;

        /// <summary>
        /// Line numbers in the order their calls were added to callList. DelCall removes the ended
        /// line and makes LineIndex[0], the earliest remaining line, the current call.
        /// </summary>
        private IList<int> LineIndex;
        /// <summary>
        /// Keyed by SDK line number (int), with a OneToOneCall as value. The SDK event handler
        /// looks calls up here by the line it reports, and a missing line reads as null.
        /// </summary>
        private Hashtable callList;
        /// <summary>
        /// Keyed by CallId (string), with an IncomingCall as value. StopDialTone reads it to decide
        /// whether the incoming ring should keep playing.
        /// </summary>
        private Hashtable incomingList;
        /// <summary>
        /// Static SDK wrapper shared by every instance. It is both the target of all phone commands
        /// and the source of PhoneEvent.
        /// </summary>
        public static IPhoneSdkFun SdkFun;
        private CallMeeting callMeeting;
        private PhoneKeyBoard keyBoard;
        /// <summary>
        ///  电话登录状态改变委托事件
        /// </summary>
        public event SipRegisterHandler SipRegisterEvent;
        /// <summary>
        /// 通话状态改变时
        /// </summary>
        public event CallStatusChangeHandler CallStatusChangeEvent;
        /// <summary>
        /// 当前通话焦点改变
        /// </summary>
        public event CurrentCallChangeHandler CurrentCallChangeEvent;
        /// <summary>
        /// 有来电时
        /// </summary>
        public event IncomingAlertHandler IncomingAlertEvent;
        /// <summary>
        /// 来电挂断
        /// </summary>
        public event IncomingHangupHandler IncomingHangupEvent;

        /// <summary>
        /// Lazily creates the shared instance on first access.
        /// </summary>
        public static SoftPhone Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SoftPhone();
                }
                return instance;
            }
        }

        /// <summary>
        /// 电话坐席帐户信息
        /// </summary>
        public SipAccount SipAccount
        {
            get { return sipAccount; }
            set { sipAccount = value; }
        }
        /// <summary>
        /// 电话登录状态
        /// </summary>
        public SipRegisterState RegisterState
        {
            get { return registerState; }
            set { registerState = value; }
        }
        /// <summary>
        /// 是否正在不停开机
        /// </summary>
        public bool IsRegistering
        {
            get { return isRegistering; }
            set { isRegistering = value; }
        }
        /// <summary>
        /// 当前激活的呼叫控制
        /// </summary>
        public OneToOneCall CurrentCall
        {
            get { return currentCall; }
            set
            {
                // Any assignment, even of the same call or of null, raises CurrentCallChangeEvent
                // when it has handlers.
                currentCall = value;
                if (this.CurrentCallChangeEvent!=null)
                {
                    this.CurrentCallChangeEvent();//触发激活呼叫 更改事件
                }
            }
        }
        /// <summary>
        /// 呼叫列表
        /// </summary>
        public Hashtable CallList
        {
            get { return callList; }
            set { callList = value; }
        }
        /// <summary>
        /// 呼入列表
        /// </summary>
        public Hashtable IncomingList
        {
            get { return incomingList; }
            set { incomingList = value; }
        }
        /// <summary>
        /// 电话会议控制
        /// </summary>
        public CallMeeting CallMeeting
        {
            get { return callMeeting; }
            set { callMeeting = value; }
        }

        public PhoneKeyBoard KeyBoard
        {
            get { return keyBoard; }
        }

        /// <summary>
        /// The settings object is fetched once, when the SoftPhone is built, and this class never
        /// reassigns the field. The binding type, binding mode, answer mode and RecordAll are all
        /// read through it.
        /// </summary>
        private UserServerSetting serverSetting = ManagerFacade.MyProfileManager.SettingFromServer;

        /// <summary>
        /// Creates the empty call tables and the meeting and keypad objects, then subscribes to the
        /// SDK's PhoneEvent. Each construction adds one more subscription.
        /// </summary>
        public SoftPhone()
        {
            callList = new Hashtable();
            LineIndex = new List<int>();
            incomingList = new Hashtable();
            callMeeting = new CallMeeting();
            keyBoard = new PhoneKeyBoard();
            InitEventHanlder();
        }

        //初始化信息
        private void InitEventHanlder()
        {
            SdkFun.PhoneEvent += new PhoneEventHandler(SdkFun_PhoneEvent);
        }
        /// <summary>
        /// 开机
        /// </summary>
        public bool PowerOn()
        {
            // Only starts registration. The outcome arrives later as REGISTERED_SUCCESS or
            // REGISTER_FAILURE, which set RegisterState and raise SipRegisterEvent.
            IsRegistering = true;
            return SdkFun.Register(sipAccount);
        }
        /// <summary>
        /// 关机
        /// </summary>
        public void PowerOff()
        {
            // Unregisters first and then disposes the SDK control, so the unregister is issued
            // while the control still exists.
            SdkFun.UnRegister();
            SdkFun.DisposeOcx();
        }
        /// <summary>
        /// 定时重新登录电话代理服务器
        /// </summary>
        public void TimerRegisterToProxy()
        {
            // Re-registration is skipped while the user is offline, so repeated calls do nothing
            // until the user is back online.
            if (ManagerFacade.SessionManager.Myself.OnlineState != OnlineStatus.Offline)
            {
                IsRegistering = true;
                SdkFun.RegisterToProxy();
            }
        }
        /// <summary>
        /// 拨打DTMF
        /// </summary>
        /// <param name="dtmf"></param>
        public void DigitDTMF(string dtmf)
        {
            int currentLineNo = 0;
            if (currentCall != null)
            {
                currentLineNo = currentCall.LineNo;
            }
            SdkFun.DigitDTMF(currentLineNo, dtmf);
        }
        /// <summary>
        /// 拨打新的电话
        /// </summary>
        public bool DialCall(CallObject callObject)
        {
            return DialCallToBind(callObject);
        }
        /// <summary>
        /// 拨打新的电话
        /// </summary>
        public bool DialCall(OneToOneCall call)
        {
            // Digits typed on the keypad before dialling travel with the new call, and the keypad
            // buffer is emptied so the next call starts with no leftover digits.
            call.Dtmf = keyBoard.Dtmf;
            keyBoard.Dtmf = "";//防止再次通话时 还存在上次通话的DTMF 
            if (call == null)
            {
                return false;
            }
            // The call is added to callList, and so becomes current, only when the SDK accepts the
            // dial. A false result leaves the tables untouched.
            bool success = SdkFun.DialCall(call);
            if (success)
            {
                AddCallToList(call);
            }
            return success;
        }
        /// <summary>
        /// 直接添加到列表里，不用通过 调用SDK 方法
        /// <param name="call">通话对象</param>
        /// </summary>
        public void AddCallToList(OneToOneCall call)
        {
            // Hashtable.Add throws ArgumentException if this line number is already in callList.
            // DelCall must therefore remove a line before the SDK reuses it.
            callList.Add(call.LineNo, call);
            LineIndex.Add(call.LineNo);
            call.TalkDate = DateTime.Now;
            CurrentCall = call;
            if (callList.Count > 1)
            {
                //系统会自动将所有通话HOLD住
                HoldAllLine(currentCall);
            }
        }
        /// <summary>
        /// 添加呼入
        /// </summary>
        public void AddIncomingCall(IncomingCall inCall)
        {
            inCall.CallStatus = CallStatus.INCOMINGRUING;
            // Not answered until AcceptCall makes it Incoming, which also takes the talk time
            // from the answer; a call never answered is logged at the time it rang.
            inCall.CallType = CallType.IncomingNotAnswer;
            inCall.TalkDate = DateTime.Now;
            // Keyed by CallId. Hashtable.Add throws if the same id arrives twice.
            incomingList.Add(inCall.CallId, inCall);
            //绑定到桌面话机或手机模式下通话 自动建立会议(不通话答)
            if (serverSetting.BindingMode == BindMode.MettingMode && serverSetting.BindType != BindType.None && callMeeting.Meetings.Count <= 0)
            {
                // The auto-meeting runs only in meeting binding mode, with a desk phone or mobile
                // bound and no meeting running yet. The bound device is then dialled, and the
                // incoming call is answered and joined to the same meeting.
                string bindName = string.Empty;
                string bindNumber = string.Empty;
                if (serverSetting.BindType == BindType.BindDeskPhone)
                {
                    bindName = AppMessage.GetMessage(Resources.MSG175);
                    bindNumber = serverSetting.DesktopPhone;
                }
                else
                {
                    bindName = AppMessage.GetMessage(Resources.MSG174);
                    bindNumber = serverSetting.Mobile;
                }
                // The two calls point at each other through RelationCall, so when either one ends,
                // DelCall can hang up the other with HangupRelationCall.
                IContact contact = new TempContact(bindName);
                CallObject call = new CallObject(contact, bindNumber);
                AutoMeetingCall bindCall = new AutoMeetingCall(call);
                bindCall.RelationCall = inCall;
                AddCallToMeeting(bindCall);
                inCall.RelationCall = bindCall;
                inCall.AcceptCall();
                //加入电话会议
                callMeeting.AddCallToMeeting(inCall);
                return;//防止继续触发PhoneEvent.Income事件
            }
            //来电事件
            if (IncomingAlertEvent != null)
            {
                // Reached only when the auto-meeting branch did not run. Listeners receive the
                // IncomingCall to present it.
                IncomingAlertEvent(inCall);
            }
        }
        /// <summary>
        /// 删除呼入
        /// </summary>
        public void DelIncomingCall(string callId)
        {
            //来电挂断
            if (IncomingHangupEvent != null)
            {
                // Only raises IncomingHangupEvent. This method leaves the entry in incomingList.
                IncomingHangupEvent(callId);
            }
        }
        /// <summary>
        /// 绑定模式下拨打电话
        /// </summary>
        private bool DialCallToBind(CallObject callObject)
        {
            //绑定到桌面话机
            if (serverSetting.BindType == BindType.BindDeskPhone || serverSetting.BindType == BindType.BindMobile)
            {
                //组织绑定号码
                string bindName = string.Empty;
                // The bound number comes from the desk phone or mobile setting, and its contact is
                // a temporary one named by a fixed message text.
                string bindNumber = string.Empty;
                IContact contact;
                if (serverSetting.BindType == BindType.BindDeskPhone)
                {
                    bindName = AppMessage.GetMessage(Resources.MSG175);
                    contact = new TempContact(bindName);
                    bindNumber = serverSetting.DesktopPhone;
                }
                else
                {
                    bindName = AppMessage.GetMessage(Resources.MSG174);
                    contact = new TempContact(bindName);
                    bindNumber = serverSetting.Mobile;
                }
                // The bound device's call object is paired with the requested callee in both bind
                // modes.
                CallObject call = new CallObject(contact, bindNumber);
                //会议模式下 建立会议
                if (serverSetting.BindingMode == BindMode.MettingMode)
                {
                    // Both legs are dialled into a meeting. True is returned here and in the
                    // transfer branch whatever the SDK dials reported.
                    MeetingModelCall(call, callObject);
                    return true;//防止继续触发PhoneEvent.CallOut事件
                }
                else
                {
                    //转接模式
                    TransferModelCall(call, callObject);
                    return true;
                }
            }
            //直拨
            else
            {
                // With no bound device, the callee is dialled directly and the SDK's result is
                // returned.
                OutcomingCall outCall = new OutcomingCall(callObject);
                return DialCall(outCall);
            }
        }
        /// <summary>
        /// Creates two linked AutoMeetingCall legs, one for the bound device and one for the
        /// callee, and dials each through AddCallToMeeting. A leg the SDK refuses is not added to
        /// the meeting, while the other leg may still be.
        /// </summary>
        private void MeetingModelCall(CallObject bindCallObject, CallObject outCallObject)
        {
            //组装成会议
            AutoMeetingCall boundCall = new AutoMeetingCall(bindCallObject);
            AutoMeetingCall outCall = new AutoMeetingCall(outCallObject);
            boundCall.RelationCall = outCall;
            outCall.RelationCall = boundCall;
            AddCallToMeeting(boundCall);
            AddCallToMeeting(outCall);
        }
        /// <summary>
        /// Same pairing as MeetingModelCall, but with AutoTransferCall legs. When the second leg
        /// connects, SuccessToConnect calls TransferCall on it.
        /// </summary>
        private void TransferModelCall(CallObject bindCallObject, CallObject outCallObject)
        {
            //组装成转移
            AutoTransferCall boundCall = new AutoTransferCall(bindCallObject);
            AutoTransferCall outCall = new AutoTransferCall(outCallObject);
            boundCall.RelationCall = outCall;
            outCall.RelationCall = boundCall;
            AddCallToMeeting(boundCall);
            AddCallToMeeting(outCall);
        }
        /// <summary>
        /// 转接电话
        /// </summary>
        /// <param name="callObject">转接对象</param>
        public void TransferCall(CallObject callObject)
        {
            //建立新的transfer 对象
            TransferCall call = new TransferCall(currentCall, callObject);
            // The transfer is dialled as a new line through DialCall. It therefore picks up
            // pending keypad DTMF and holds the other lines once added.
            DialCall(call);
        }
        /// <summary>
        /// 转接电话，应当自己保存 line 和被呼叫对象相关状态
        /// </summary>
        public void TransferCall(int lineNoA, int lineNoB)
        {
            // Goes straight to the SDK and leaves callList, LineIndex and CurrentCall as they are.
            SoftPhone.SdkFun.TransferCall(lineNoA, lineNoB);
        }
        /// <summary>
        /// 暂时挂起所有的线路，不是HOLD通话
        /// </summary>
        private void HoldAllLine(OneToOneCall currentCall)
        {
            // The parameter shadows the field. When a meeting call is current, every meeting leg
            // is taken off hold and every other call is held, so all meeting members stay live
            // together.
            if (currentCall.IsMeeting)
            {
                foreach (OneToOneCall call in callList.Values)
                {
                    if (!call.IsMeeting)
                    {
                        call.Hold();
                    }
                    else
                    {
                        if (call.IsHold)
                        {
                            call.UnHold();
                        }
                    }
                }
            }
            else
            {
                //别的通话自动Hold住
                foreach (OneToOneCall call in callList.Values)
                {
                    // Otherwise only the given line stays active. All others are held, and the
                    // given line is released if it was on hold.
                    if (call.LineNo != currentCall.LineNo)
                    {
                        call.Hold();
                    }
                    else
                    {
                        if (call.IsHold)
                        {
                            call.UnHold();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 删除呼叫对象通过线路
        /// </summary>
        public void DelCall(int lineNo)
        {
            // The Hashtable indexer returns null for a missing key. An unknown or already removed
            // line therefore returns here, even when GENERALFAILURE, DISCONNECTCALL and
            // DIALING_FAILURE all report the same line.
            OneToOneCall call = callList[lineNo] as OneToOneCall;
            if (call == null) { return; }
            // The status is set to CALLEND before StopDialTone runs. The call is still in
            // callList, so without this it could count as OUTRUNING and have its ringback
            // restarted.
            call.CallStatus = CallStatus.CALLEND;
            this.StopDialTone();
            if (call.IsMeeting)
            {
                callMeeting.DelCallFormMeeting(call);
            }
            //通话结束停止录音
            if (call.IsRecord)
            {
                call.StopRecord();
            }
            // The call is logged unless it is the leg to the bound device. With no binding, every
            // call is logged. For example, with a mobile bound as X and legs to X and to Y, only
            // the Y leg is logged.
            if (this.serverSetting.BindType == BindType.None ||
                    (this.serverSetting.BindType == BindType.BindDeskPhone && !this.serverSetting.DesktopPhone.Equals(call.CallObject.CallNo)) ||
                    (this.serverSetting.BindType == BindType.BindMobile && !this.serverSetting.Mobile.Equals(call.CallObject.CallNo)))
            {
                call.InsertCallData();
            }
            // The call is removed from both the table and the order list before the next current
            // call is chosen, so the ended line cannot be picked.
            callList.Remove(lineNo);

            LineIndex.Remove(lineNo);//从Sdk线路池中删除
            if (LineIndex.Count != 0)
            {
                //激活第一个线路
                CurrentCall = callList[LineIndex[0]] as OneToOneCall;
                HoldAllLine(currentCall);
            }
            else
            {
                CurrentCall = null;
            }
            //绑定模式下 删除绑定处理
            if (call.IsMeeting)
            {
                callMeeting.DelCallFormMeeting(call);
                // Whatever the linked type, its partner leg is hung up as well, so ending one side
                // of a bound pair ends the other.
                if (call is AutoMeetingCall)
                {
                    AutoMeetingCall autoCall = call as AutoMeetingCall;
                    autoCall.HangupRelationCall();
                }
                if (call is AutoTransferCall)
                {
                    AutoTransferCall autoCall = call as AutoTransferCall;
                    autoCall.HangupRelationCall();
                }
                if (call is IncomingCall)
                {
                    IncomingCall autoCall = call as IncomingCall;
                    autoCall.HangupRelationCall();
                }
            }
        }
        /// <summary>
        /// 根据呼叫对象 线路
        /// </summary>
        public bool HangupCall(int lineNo)
        {
            // Unlike DelCall, this returns false for an unknown line. The call is removed only
            // when its own Hangup returns true; otherwise it stays in callList.
            OneToOneCall call = callList[lineNo] as OneToOneCall;
            if (call == null)
            {
                return false;
            }
            if (call.Hangup())
            {
                this.DelCall(lineNo);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 挂机
        /// </summary>
        public void HangupCall()
        {
            // The keypad buffer is cleared even when there is no current call.
            this.keyBoard.Dtmf = "";//通话结束后 清空DTMF 。
            if (currentCall == null) { return; }
            HangupCall(currentCall.LineNo);
        }
        /// <summary>
        /// 录音
        /// </summary>
        public void Record()
        {
            // Toggles recording on the current call and does nothing without one.
            if (currentCall == null) { return; }
            if (currentCall.IsRecord)
            {
                currentCall.StopRecord();
            }
            else
            {
                currentCall.StartRecord();
            }
        }
        /// <summary>
        /// 保持通话
        /// </summary>
        public void Hold()
        {
            if (currentCall == null) { return; }
            // Toggles hold on the current call only; other lines keep their state.
            if (currentCall.IsHold)
            {
                currentCall.UnHold();
            }
            else
            {
                currentCall.Hold();
            }
        }

        /// <summary>
        /// 关闭电话座机扬声器
        /// </summary>
        public void MuteSpk()
        {
            if (currentCall == null) { return; }
            currentCall.SpkMute();
        }

        /// <summary>
        /// 关闭电话座机麦克风
        /// </summary>
        public void MuteMic()
        {
            if (currentCall == null) { return; }
            currentCall.MicMute();
        }
        /// <summary>
        /// 电话座机音量 (语音大小)
        /// </summary>
        /// <param name="volume">0-10</param>
        public void SetSpkVol(int volume)
        {
            if (currentCall == null) { return; }
            currentCall.SpkVol = volume;
            // The speaker level goes to the SDK unscaled, while SetMicVol multiplies by 10. Both
            // levels are also saved in PhoneSetting.
            SdkFun.SetSpkSoftVol(volume);
            PhoneSetting.Instance.PhoneSpkVolume = volume;      
        }
        /// <summary>
        /// 电话座机麦克风音量 (语音大小)
        /// </summary>
        /// <param name="volume">0-10</param>
        public void SetMicVol(int volume)
        {
            if (currentCall == null) { return; }
            currentCall.MicVol = volume;
            // The 0-10 level is scaled by 10 for the SDK, so 7 becomes 70.
            SdkFun.SetMicVol(volume * 10);
            PhoneSetting.Instance.PhoneMicVolume = volume;
        }

        /// <summary>
        /// 初始化音量和高低
        /// </summary>
        private void InitSpkMicVol()
        {
            if (currentCall == null) { return; }
            // Reapplies the current call's stored levels through the setters, which push them to
            // the SDK and save them in PhoneSetting.
            SetSpkVol(currentCall.SpkVol);
            SetMicVol(currentCall.MicVol);
        }

        /// <summary>
        /// 拨打电话会议电话
        /// </summary>
        public void AddCallToMeeting(CallObject callObject)
        {
            OutcomingCall call = new OutcomingCall(callObject);
            AddCallToMeeting(call);
        }
        /// <summary>
        /// 增加电话会议呼叫通话
        /// </summary>
        public void AddCallToMeeting(OneToOneCall meetingCall)
        {
            // Flagged before dialling, so the hold logic in AddCallToList already treats this call
            // as a meeting leg and keeps the other meeting legs live. It joins callMeeting only if
            // the dial succeeds.
            meetingCall.IsMeeting = true;
            //拨打
            if (DialCall(meetingCall))
            {
                callMeeting.AddCallToMeeting(meetingCall);
            }
        }

        /// <summary>
        /// 来电转移
        /// 无来电转移传入 号码为空或 null
        /// </summary>
        public void ForwardCall(bool enable, string toSipAccount)
        {
            // Passes straight to the SDK; nothing is stored here.
            SdkFun.ForwardCall(enable, toSipAccount);
        }
        /// <summary>
        /// 呼叫状态改变
        /// </summary>
        /// <param name="lineNo"></param>
        public void CallStatusChange(int lineNo)
        {
            if (CallStatusChangeEvent != null)
            {
                CallStatusChangeEvent(lineNo);
            }
        }
        /// <summary>
        /// 响应SDK中的事件
        /// </summary>
        private void SdkFun_PhoneEvent(PhoneEventArg arg)
        {
            // The type of eventArg depends on the event. An int line number for DISCONNECTCALL,
            // GENERALFAILURE, PLAYWAVEDONE, DIALING_FAILURE and SUCCESSTOCONNECT. An IncomingCall for
            // INCOMINGCALL. A string call id for INCOMINGCALLRINGSTOP. A string[] starting with the
            // line number for PROVISIONAL and REQUESTFAILURE.
            switch (arg.eventType)
            {
                case PhoneEventType.REGISTERED_SUCCESS:
                    // A registration outcome only updates RegisterState and notifies listeners
                    // with true or false.
                    registerState = SipRegisterState.SUCCESS;
                    if (SipRegisterEvent != null)
                    {
                        SipRegisterEvent(true);
                    }
                    break;
                case PhoneEventType.REGISTER_FAILURE:
                    registerState = SipRegisterState.FAILURE;
                    if (SipRegisterEvent != null)
                    {
                        SipRegisterEvent(false);
                    }
                    break;
                case PhoneEventType.DIALING:
                    // The boxed line number from the event is used directly as the table key.
                    OneToOneCall daiCall = callList[arg.eventArg] as OneToOneCall;
                    daiCall.CallStatus = CallStatus.DIALING;
                    break;
                case PhoneEventType.DISCONNECTCALL:
                    DelCall((int)arg.eventArg);
                    break;
                // Failures go through HangupCall, which removes the call only if its Hangup
                // succeeds. DISCONNECTCALL and DIALING_FAILURE remove it directly with DelCall.
                case PhoneEventType.GENERALFAILURE:
                    //不再挂断停止通话时 退出会议
                    HangupCall((int)arg.eventArg);
                    break;
                case PhoneEventType.INCOMINGCALL:
                    AddIncomingCall(arg.eventArg as IncomingCall);
                    break;
                case PhoneEventType.INCOMINGCALLRINGSTART:
                    PlayIncomingRingWav();
                    break;
                case PhoneEventType.INCOMINGCALLRINGSTOP:
                    DelIncomingCall((string)arg.eventArg);
                    break;
                case PhoneEventType.PLAYWAVEDONE:
                    PlayWaveDone((int)arg.eventArg);
                    break;
                case PhoneEventType.PROVISIONAL:
                    PhoneTempEvent(arg.eventArg as string[]);
                    break;
                case PhoneEventType.CONFERENCELOST:
                    // Conference changes only stop tones and restart those for calls still
                    // ringing.
                    StopDialTone();
                    break;
                case PhoneEventType.CONFERENCEAPPEND:
                    StopDialTone();                    
                    break;
                case PhoneEventType.REQUESTFAILURE:
                    string[] paras = arg.eventArg as string[];
                    // The first array element is the line number as text; int.Parse throws if it
                    // is not numeric.
                    HangupCall(int.Parse(paras[0]));
                    break;
                case PhoneEventType.DIALING_FAILURE:
                    DelCall((int)arg.eventArg);
                    break;
                //接通
                case PhoneEventType.SUCCESSTOCONNECT:
                    SuccessToConnect((int)arg.eventArg);
                    break;
            }
        }
        /// <summary>
        /// 取得语音文件
        /// </summary>
        private string GetSoundFile(string fileName)
        {
            // The path is relative, so sounds resolve against the process's current directory. For
            // example, callin.wav gives Resources\Sounds\callin.wav.
            return Path.Combine("Resources\\Sounds\\", fileName);
        }
        /// <summary>
        /// 停止拨号预音和回铃音
        /// </summary>
        public void StopDialTone()
        {
            // All tones stop first. The ringback loop then restarts if any call is still
            // OUTRUNING, and the incoming ring restarts if any unmuted incoming call is still
            // ringing.
            CommonUtil.StopTone();//目前就回铃音和拨号音，所以直接停止
            foreach (OneToOneCall call in callList.Values)
            {
                if (call.CallStatus == CallStatus.OUTRUNING)
                {
                    //判断 当前状态如果是去话 恢复播放
                    CommonUtil.StartToneLoop(GetSoundFile("callout.wav"), true);
                }
            }
            foreach (IncomingCall inCall in incomingList.Values)
            {
                if (inCall.CallStatus == CallStatus.INCOMINGRUING)
                {
                    if (!inCall.Mute)
                    {
                        //判断 当前状态如果是来电 恢复播放
                        CommonUtil.StartToneLoop(GetSoundFile("callin.wav"), true);
                    }
                }
            }
        }
        /// <summary>
        /// 停止
        /// 播放其他的线路的声音
        /// </summary>
        private void StopConferenceAllLinePlayWave(int currentLine)
        {
            // Used when a later meeting member connects. Prompts on all other meeting lines are
            // closed.
            foreach (OneToOneCall call in callMeeting.Meetings.Values)
            {
                if (call.LineNo != currentLine)
                {
                    SoftPhone.SdkFun.PlayWaveClose(call.LineNo);
                }
            }
        }
        /// <summary>
        ///  检测会议组通话中的数量 电话会议是否结束
        /// </summary>
        private int CheckConferenceCallingCount()
        {
            // Counts meeting legs already in CALLING. SuccessToConnect sets the new leg to CALLING
            // before asking, so a result of 1 means this is the first leg to connect.
            int callingCount = 0;
            foreach (OneToOneCall call in callMeeting.Meetings.Values)
            {
                if (call.CallStatus == CallStatus.CALLING)
                {
                    callingCount++;
                }
            }
            return callingCount;
        }
        /// <summary>
        /// 播放对方进入语音邮箱,或者播放来电提示音(不自动接通模式下)
        /// </summary>
        private void PlayIncomingRingWav()
        {
            //手机在绑定模式下进来的来电，不用播放来电声音
            if (serverSetting.AnswerMode != AnswerMode.AutoAnswer)
            {
                //手机不接,声音有不一样
                CommonUtil.StartToneLoop(GetSoundFile("callin.wav"), true);
            }
        }
        /// <summary>
        /// 临时事件状态
        /// </summary>
        private void PhoneTempEvent(string[] eventArg)
        {
            // eventArg holds the line number, a numeric state and a status text, all as strings;
            // int.Parse throws on a non-numeric part. The status text is read but not used.
            int lineNo = int.Parse(eventArg[0]);
            int state = int.Parse(eventArg[1]);
            string status = eventArg[2];
            // This local shadows the field. It is the call on the reported line, which may not be
            // the current call.
            OneToOneCall currentCall = callList[lineNo] as OneToOneCall;
            if (currentCall == null) { return; }
            switch (state)
            {
                //振铃
                case 180:
                    // State 180 starts the looping ringback and marks the call OUTRUNING, which
                    // StopDialTone later uses to decide whether to restart it.
                    CommonUtil.StartToneLoop(GetSoundFile("callout.wav"), true);
                    currentCall.CallStatus=CallStatus.OUTRUNING;
                    currentCall.CallProgress = AlvaLix.Enums.PhoneStatus.CallProgress.DIALING;
                    break;
                case 183:
                    // State 183 stops tones and closes the related prompt. It also records
                    // PLAYIVR, which makes PlayWave skip tran.wav.
                    CommonUtil.StopTone();//迚文提示，拨号音较大；铃声被拨号音掩盖；先停止其他声音
                    StopPlayWave(currentCall);
                    currentCall.CallProgress = AlvaLix.Enums.PhoneStatus.CallProgress.PLAYIVR;
                    break;
                default: break;
            }
        }
        /// <summary>
        /// 直接转移播报传真音
        /// </summary>
        private void PlayWave(OneToOneCall call)
        {
            // Progress keeps its default unless a related leg or meeting member supplies one, and
            // tran.wav is played unless that progress is PLAYIVR. For example, if the bound leg
            // connects while the callee's line is at PLAYIVR, no tran.wav is played.
            CallProgress progress = 0;
            if (call is AutoTransferCall)
            {
                AutoTransferCall autoCall = call as AutoTransferCall;
                progress = autoCall.RelationCall.CallProgress;
            }
            else if (call is AutoMeetingCall)
            {
                //会话模式下 在对方播报传真 D条件成立。
                AutoMeetingCall autoCall = call as AutoMeetingCall;
                progress = autoCall.RelationCall.CallProgress;
            }
            else if (call is OutcomingCall)
            {
                //CommonCall 激活后报忙，播放SORRY 未被呼到 PhoneCall类
                //播放传真 给未接通的会议成员播放传真
                foreach (OneToOneCall conCall in this.callMeeting.Meetings.Values)
                {
                    // For a plain outgoing call, any meeting member at PLAYIVR suppresses the
                    // prompt.
                    if (conCall.CallProgress == CallProgress.PLAYIVR)
                    {
                        progress = conCall.CallProgress;
                        break;
                    }
                }
            }
            if (progress != CallProgress.PLAYIVR)
            {
                SoftPhone.SdkFun.PlayWave(call.LineNo, GetSoundFile("tran.wav"));
            }
        }
        /// <summary>
        /// 电话会议停止播放语音播报 
        /// 否则客户可能在接通电话过程中 一直听
        /// </summary>
        private void StopPlayWave(OneToOneCall call)
        {
            // Closes the prompt on the partner leg for linked calls, or on the first meeting
            // member at PLAYIVR for a plain outgoing call. Other call types close nothing.
            if (call is AutoTransferCall)
            {
                AutoTransferCall autoCall = call as AutoTransferCall;
                SoftPhone.SdkFun.PlayWaveClose(autoCall.RelationCall.LineNo);
            }
            else if (call is AutoMeetingCall)
            {
                AutoMeetingCall autoCall = call as AutoMeetingCall;
                SoftPhone.SdkFun.PlayWaveClose(autoCall.RelationCall.LineNo);
            }
            else if (call is OutcomingCall)
            {
                foreach (OneToOneCall conCall in this.callMeeting.Meetings.Values)
                {
                    if (conCall.CallProgress == CallProgress.PLAYIVR)
                    {
                        //此处只会有一个线路在播报
                        SoftPhone.SdkFun.PlayWaveClose(conCall.LineNo);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 播放完毕 传真语音
        /// </summary>
        private void PlayWaveDone(int lineNo)
        {
            // Only a Transfer call in AutoAnswer mode starts recording when its prompt ends. This
            // pairs with SuccessToConnect, which plays autoRecord.wav in AutoAnswer mode instead
            // of recording at once.
            OneToOneCall call = callList[lineNo] as OneToOneCall;
            if (call == null) { return; }
            //自动录音开启
            if (serverSetting.AnswerMode == AnswerMode.AutoAnswer && call.CallType == CallType.Transfer)
            {
                call.StartRecord();
            }
        }
        /// <summary>
        /// 取消所有声音的播放
        /// 绑定坐席模式下 再次循环交替播放语音
        /// </summary>
        private void MuteSoundAll()
        {
            // In bind mode the soft speaker and mic are muted; otherwise both are unmuted. Nothing
            // happens without a current call.
            if (currentCall == null) { return; }
            if (serverSetting.BindType != BindType.None)
            {
                //从通道中过滤音频 电话语音 线路HOLD
                //针对座机听不到绑定状态下 监听不到语音  2008-3-10 11:46:29
                SoftPhone.SdkFun.MuteSPK(true);
                SoftPhone.SdkFun.MuteMIC(true);
            }
            else
            {
                //从通道中重新启用 电话语音 线路HOLD
                SoftPhone.SdkFun.MuteSPK(false);
                SoftPhone.SdkFun.MuteMIC(false);
            }
        }
        /// <summary>
        /// 接通
        /// 在普通接通时 进行线路转换
        /// </summary>
        private void SuccessToConnect(int lineNo)
        {
            IVoipManager voipManager = ManagerFacade.VoipManager;
            OneToOneCall call = callList[lineNo] as OneToOneCall;
            // Unknown lines are ignored.
            if (call == null) { return; }
            //非会议模式下 设置7号 双声道座机 +1的情况
            if (!call.IsMeeting)
            {
                //除第一个通话 大于1呼叫时
                SdkFun.ConfAllowLine(call.LineNo, true, true);
            }
            // Set to CALLING before CheckConferenceCallingCount runs below, so the count includes
            // this leg.
            call.CallStatus = CallStatus.CALLING;
            // Applies the current call's levels, and the current call may be a different line from
            // the one that connected.
            InitSpkMicVol();//初始化语音大小
            MuteSoundAll();
            //保存呼出通话记录
            if (call.CallType == CallType.Outgoing && call.CallObject.SaveMobileMemory && call.CallObject.IsMobile)
            {
                //拨打开机记忆手机号码
                voipManager.SaveMobileMemory(sipAccount.Server, call.CallObject.CallNo, call.CallObject.IsLocalMobile, null, null);
            }
            //需要再此检查 线路使否可用
            if (serverSetting.AnswerMode == AnswerMode.AutoAnswer)
            {
                //发送of03 播放录音提示
                SdkFun.PlayWave(call.LineNo, GetSoundFile("autoRecord.wav"));
            }
            else if (serverSetting.RecordAll)
            {
                // RecordAll applies only when AutoAnswer is off. In AutoAnswer mode, Transfer
                // calls start recording from PlayWaveDone after the prompt.
                call.StartRecord();
            }
            // Runs after the status change, so this line no longer counts as OUTRUNING and its
            // ringback is not restarted.
            StopDialTone();
            //手动录音 在播放语音后 提示完毕后录音
            //绑定模式下自动播报录音
            //电话呼出成功
            if (call.IsMeeting)
            {
                // For example, with a bound device and a callee, the first leg to answer counts 1
                // and gets tran.wav unless the other side is at PLAYIVR. The second leg counts 2,
                // so the other meeting prompts are closed, and an AutoTransferCall then performs
                // the transfer.
                if (CheckConferenceCallingCount() == 1)
                {
                    PlayWave(call);
                }
                else
                {
                    StopConferenceAllLinePlayWave(call.LineNo);
                    if (call is AutoTransferCall)
                    {
                        AutoTransferCall autoCall = call as AutoTransferCall;
                        autoCall.TransferCall();
                    }
                }
            }
        }
    }
}
