/*
 * A call panel that keeps the active calls keyed by line number, shows a single-call screen when
 * one call is listed and the call list when more are, and shows the details of whichever call is
 * current. Assigning CurrentCall redraws the screen and the manage panel, and later CallObject
 * changes are moved to the UI thread and redrawn only for the current call. Key presses from the
 * manage panel and the extended keyboard, and hang-ups from the list, all go through
 * ManageKeyBoardEvent, which toggles the extended keyboard itself and passes every other action to
 * CallDetailKeyBoardEvent.
 */
using System.Windows.Forms;
using AlvaLix.Enums;
using AlvaLix.Resource;
using AlvaLix.Util;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    /// <summary>
    /// 坐席呼叫面板
    /// </summary>
    public partial class PhoneCallDetailControl : UserControl
    {
        /// <summary>
        /// Null until the first call is added.
        /// </summary>
        private OneToOneCall currentCall;

        public OneToOneCall CurrentCall
        {
            get { return currentCall; }
            // The setter always redraws; a null value leaves the screen as it was, because
            // DisplayCallDetail returns early.
            set { currentCall = value;DisplayCallDetail(); }
        }

        /// <summary>
        /// Gets every keyboard action except SHOWKEYBOARD. With no subscriber, every action,
        /// SHOWKEYBOARD included, is dropped.
        /// </summary>
        public event CallDetailKeyBoardControlHandler CallDetailKeyBoardEvent;

        #region 来电显示及相关操作

        public PhoneCallDetailControl()
        {
            InitializeComponent();
            // The child controls exist only after InitializeComponent, so the handlers are wired
            // here, after it.
            phoneManageControl1.ManageKeyBoardEvent += ManageKeyBoardEvent;
            phoneKeyBoardExControl1.KeyBoardExEvent += KeyBoardExEvent;
            phoneCallListControl1.HangupCallEvent += HangupCallEvent;
        }

        /// <summary>
        /// 添加一个来电/去电
        /// </summary>
        public void AddDialCall(OneToOneCall call)
        {
            if (call == null)
            {
                return;
            }
            // A line number that is already listed is not added again and gets no second change
            // handler; the current call becomes SoftPhone.Instance.CurrentCall, which need not be
            // the call passed in.
            if (phoneCallListControl1.CallLists.ContainsKey(call.LineNo))
            {
                CurrentCall = SoftPhone.Instance.CurrentCall;
                return;
            }
            phoneCallListControl1.AddCallToList(call);
            // A new call starts its talk timer display from zero.
            phoneManageControl1.SetCallTalkTime("00:00");
            // For example, adding a second call gives a count of 2 and switches to the list, while
            // a first call gives 1 and keeps the single screen.
            if (phoneCallListControl1.CallLists.Count > 1)
            {
                phoneScreenControl1.Visible = false;
                phoneCallListControl1.Visible = true;
            }
            else
            {
                phoneScreenControl1.Visible = true;
                phoneCallListControl1.Visible = false;
            }
            //添加后才显示
            CurrentCall = call;     
            // The handler is attached only after the call is listed and shown, and keeps the call
            // it was added for.
            currentCall.CallObject.CallObjectChangeEvent += callObject => CallObjectChangeEvent(call, callObject);
        }

        /// <summary>
        /// 删除一个来电
        /// </summary>
        /// <param name="call"></param>
        public void DelCallFormCallDetail(OneToOneCall call)
        {
            phoneCallListControl1.DelCallFromList(call);
            // Only a count of exactly 1 switches back to the screen; at 0 the visibility is left
            // unchanged.
            if (GetCallingCount() == 1)
            {
                phoneScreenControl1.Visible = true;
                phoneCallListControl1.Visible = false;                
            }
            // ShowKeyBoard toggles, so an open keyboard is closed here.
            if (phoneKeyBoardExControl1.Visible)
            {
                ShowKeyBoard();
            }
        }

        /// <summary>
        /// 设置当前来电状态
        /// </summary>
        private void DisplayCallDetail()
        {
            if (currentCall == null)
            {
                return;
            }
            phoneManageControl1.InitCallStatus(currentCall);
            // The name shown falls back to CallNo when CallName is null or empty.
            if (!string.IsNullOrEmpty(currentCall.CallObject.CallName))
            {
                phoneScreenControl1.SetCallName(currentCall.CallObject.CallName);
                LogManager.AddInfo("SetCallName:" + currentCall.CallObject.CallName);
            }
            else
            {
                phoneScreenControl1.SetCallName(currentCall.CallObject.CallNo);
                LogManager.AddInfo("SetCallName:" + currentCall.CallObject.CallNo);
            }
            if (!string.IsNullOrEmpty(currentCall.CallObject.CallRemark))
            {
                phoneScreenControl1.SetCompanyName(currentCall.CallObject.CallRemark);
            }
            else
            {
                // With no remark, a resource message is shown in its place.
                phoneScreenControl1.SetCompanyName(AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG166));
            }
            phoneScreenControl1.Refresh();
            this.Invalidate();
        }

        /// <summary>
        /// 来电状态变化时的处理
        /// </summary>
        /// <param name="call"></param>
        public void DialCallStatusChange(OneToOneCall call)
        {
            // The screen and manage panel change only when the call's line is the current one; the
            // list is updated for any line.
            if (currentCall!=null)
            {
                if (currentCall.LineNo == call.LineNo)
                {
                    phoneScreenControl1.SetCallStatus(currentCall.GetStatusStr());
                    phoneManageControl1.InitCallStatus(currentCall);
                }
            }
            phoneCallListControl1.SetLineStatusChange(call);
            this.Invalidate();
        }

        public void SetCallTalkTime(int lineNo)
        {
            // Talk time is shown only for the current line, formatted by CommonUtil.CountTalkTime.
            if (currentCall.LineNo == lineNo)
            {
                phoneManageControl1.SetCallTalkTime(CommonUtil.CountTalkTime(currentCall.TalkTime));
            }
        }

        //当前正在通话中的坐席数
        public int GetCallingCount()
        {
            return phoneCallListControl1.CallLists.Count;
        }

        /// <summary>
        /// The call object is stored on its own call, on the UI thread. The screen is redrawn only
        /// when that call is the current one.
        /// </summary>
        private void CallObjectChangeEvent(OneToOneCall call, CallObject callObject)
        {
            // BeginInvoke queues the same call on the UI thread and returns at once.
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => CallObjectChangeEvent(call, callObject)));
                return;
            }
            call.CallObject = callObject;
            if (call == currentCall)
            {
                DisplayCallDetail();
            }
        }
        #endregion
        #region 功能面板

        //显示功能面板
        private void ShowKeyBoard()
        {
            // Each call flips the visibility, so two calls leave it as it was.
            if (phoneKeyBoardExControl1.Visible)
            {
                phoneKeyBoardExControl1.Visible = false;
            }
            else
            {
                phoneKeyBoardExControl1.Visible = true;
            }
        }


        /// <summary>
        /// 功能面板处理
        /// </summary>
        /// <param name="args"></param>
        private void ManageKeyBoardEvent(PhoneKeyBoardEventArgs args)
        {
            // This check comes first, so with no subscriber even SHOWKEYBOARD does not toggle the
            // keyboard.
            if (CallDetailKeyBoardEvent == null)
                return;
            if (args.eventType == PhoneKeyBoardEventType.SHOWKEYBOARD)
            {//打开扩展面板事件处理
                ShowKeyBoard();
                return;
            }
            CallDetailKeyBoardEvent(args);
        }

        /// <summary>
        /// 拨号键面板处理
        /// </summary>
        /// <param name="args"></param>
        private void KeyBoardExEvent(PhoneKeyBoardEventArgs args)
        {
            // Extended keyboard actions take the same route as manage panel actions.
            ManageKeyBoardEvent(args);
        }

        //挂断来电
        private void HangupCallEvent()
        {
            // A hang-up from the list is passed on as a HANGUP action with no argument.
            PhoneKeyBoardEventArgs args = new PhoneKeyBoardEventArgs();
            args.eventType = PhoneKeyBoardEventType.HANGUP;
            args.eventArg = null;
            ManageKeyBoardEvent(args);
        }
         #endregion
     }
 }
