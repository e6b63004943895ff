/*
 * Shows the state of one call in an in-call panel and turns each button press, mute click and
 * slider drag into a PhoneKeyBoardEventArgs raised through ManageKeyBoardEvent. Call state comes
 * in through InitCallStatus, which moves itself onto the UI thread, and through SetCallTalkTime.
 * After a toggle action, the icon is redrawn from SoftPhone.Instance.CurrentCall, so handlers must
 * update that call before they return. Transfer is refused for conference calls, and a mouse-down
 * on the panel background drags the host window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Enums;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    /// <summary>
    /// In-call panel that shows call state and forwards each user action through
    /// ManageKeyBoardEvent instead of acting on the call itself.
    /// </summary>
    public class PhoneManageControl : UserControl
    {
        #region 控件

        /// <summary>
        /// Created in InitializeComponent as the container that toolTip1 is registered with, and
        /// released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The sliders are internal, so code elsewhere in this assembly can reach them directly,
        /// not only through InitCallStatus.
        /// </summary>
        internal AlvaLix.Skin.TrackBarEx SliderSpkVol;
        internal AlvaLix.Skin.TrackBarEx SliderMicVol;
        /// <summary>
        /// The two picture boxes act as toggle buttons; SetMicMute and SetSpkMute set their image
        /// and tooltip together.
        /// </summary>
        private System.Windows.Forms.PictureBox pb_muteMic;
        private System.Windows.Forms.PictureBox pb_muteSpk;
        /// <summary>
        /// Starts hidden (Visible = false in InitializeComponent), so its BACK event fires only
        /// once other code shows it.
        /// </summary>
        private System.Windows.Forms.PictureBox pb_back;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Starts as "00:00" and is changed only by SetCallTalkTime.
        /// </summary>
        private System.Windows.Forms.Label lb_talkTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel2;
        private AlvaLix.WinFormControl.ButtonExt btn_addMeeting;
        private AlvaLix.WinFormControl.ButtonExt btn_keyboard;
        private AlvaLix.WinFormControl.ButtonExt btn_transfer;
        private AlvaLix.WinFormControl.ButtonExt btn_hold;
        private AlvaLix.WinFormControl.ButtonExt btn_hangup;
        private AlvaLix.WinFormControl.ButtonExt btn_record;
        /// <summary>
        /// Holds fixed tips for the six call buttons, set in the constructor, and state-dependent
        /// tips for the two mute icons.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;

        #endregion

        #region 事件
        /// <summary>
        /// 键盘事件
        /// </summary>
        public event ManageKeyBoardControlHandler ManageKeyBoardEvent;
        #endregion

        #region 构造方法

        /// <summary>
        /// The tooltips are set after InitializeComponent because the buttons and toolTip1 are
        /// created there; before that call they are still null.
        /// </summary>
        public PhoneManageControl()
        {
            InitializeComponent();
            toolTip1.SetToolTip(btn_record,Resources.ToolTip29);
            toolTip1.SetToolTip(btn_hangup, Resources.ToolTip23);
            toolTip1.SetToolTip(btn_hold, Resources.ToolTip30);
            toolTip1.SetToolTip(btn_transfer, Resources.ToolTip31);
            toolTip1.SetToolTip(btn_keyboard, Resources.ToolTip32);
            toolTip1.SetToolTip(btn_addMeeting, Resources.ToolTip33);
        }
        #endregion

        #region 共有方法
        /// <summary>
        /// 更新通话时间
        /// </summary>
        /// <param name="talkTime"></param>
        public void SetCallTalkTime(string talkTime)
        {
            // The text is shown exactly as given, with no formatting. Unlike InitCallStatus, this
            // method does not marshal, so callers must already be on the UI thread.
            lb_talkTime.Text = talkTime;
        }

        /// <summary>
        /// 初始化通话状态
        /// </summary>
        /// <param name="call"></param>
        public void InitCallStatus(OneToOneCall call)
        {
            // A null call leaves the panel's current state unchanged.
            if (call == null)
            {
                return;
            }

            //窗口线程调用
            if (InvokeRequired)
            {
                // Called from a non-UI thread, the update is queued to the UI thread and this call
                // returns before any control has changed.
                BeginInvoke(new InitCallStatusDelegate(InitCallStatus), new object[] { call });
                return;
            }

            // Both sliders have a Maximum of 25, so call volumes are expected in 0–25.
            SliderSpkVol.Value = call.SpkVol;
            SliderMicVol.Value = call.MicVol;

            // Each setter repaints one control from the call's flags, so the panel matches a call
            // that is already in progress.
            SetRecord(call.IsRecord);
            SetHold(call.IsHold);
            SetSpkMute(call.MuteSpk);
            SetMicMute(call.MuteMic);
        }

        /// <summary>
        /// 设置录音
        /// </summary>
        /// <param name="isRecord"></param>
        private void SetRecord(bool isRecord)
        {
            if (isRecord)
            {
                // When active, the hover and resting images are swapped, so the highlighted image
                // shows at rest and the plain one on hover, e.g. recording_mouseOn at rest,
                // recording on hover.
                btn_record.BackgroundImage = Resources.recording_mouseOn;
                btn_record.MouseEnterImg = Resources.recording;
                btn_record.MouseLeaveImg = Resources.recording_mouseOn;
            }
            else
            {
                // At rest, an inactive button shows the plain image and switches to the
                // highlighted one on hover.
                btn_record.BackgroundImage = Resources.recording;
                btn_record.MouseEnterImg = Resources.recording_mouseOn;
                btn_record.MouseLeaveImg = Resources.recording;
            }
        }
        /// <summary>
        /// 设置保持
        /// </summary>
        /// <param name="isHold"></param>
        private void SetHold(bool isHold)
        {
            if (isHold)
            {
                // Same swap as recording: an active hold shows retain_mouseOn at rest.
                btn_hold.BackgroundImage = Resources.retain_mouseOn;
                btn_hold.MouseEnterImg = Resources.retain;
                btn_hold.MouseLeaveImg = Resources.retain_mouseOn;
            }
            else
            {
                btn_hold.BackgroundImage = Resources.retain;
                btn_hold.MouseEnterImg = Resources.retain_mouseOn;
                btn_hold.MouseLeaveImg = Resources.retain;
            }
        }
        /// <summary>
        /// 设置听筒
        /// </summary>
        /// <param name="mute"></param>
        private void SetSpkMute(bool mute)
        {
            if (mute)
            {
                // The speaker icon is spkMute when muted and sound1 otherwise; the tooltip text
                // comes from AppMessage for MSG177 or MSG176.
                pb_muteSpk.BackgroundImage = Resources.spkMute;
                // The tooltip follows the mute state, so it has to change together with the icon.
                toolTip1.SetToolTip(pb_muteSpk, AppMessage.GetMessage(Resources.MSG177));
            }
            else
            {
                pb_muteSpk.BackgroundImage = Resources.sound1;
                toolTip1.SetToolTip(pb_muteSpk, AppMessage.GetMessage(Resources.MSG176));
            }
        }
        /// <summary>
        /// 设置麦克风
        /// </summary>
        /// <param name="mute"></param>
        private void SetMicMute(bool mute)
        {
            // Mirrors SetSpkMute for the microphone, using micMute or mic as the image and MSG179
            // or MSG178 as the tooltip text.
            if (mute)
            {
                pb_muteMic.BackgroundImage = Resources.micMute;
                toolTip1.SetToolTip(pb_muteMic, AppMessage.GetMessage(Resources.MSG179));
            }
            else
            {
                pb_muteMic.BackgroundImage = Resources.mic;
                toolTip1.SetToolTip(pb_muteMic, AppMessage.GetMessage(Resources.MSG178));
            }
        }
        #endregion

        #region 事件按钮处理方法

        /// <summary>
        /// 录音按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_record_ButtonClick(object sender, EventArgs e)
        {
            // No argument is needed, because the handler toggles recording on the current call.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.RECORD, null);
            // State is read back after the event, so the icon only changes if a handler toggled
            // CurrentCall.IsRecord synchronously; with no subscriber it redraws the unchanged
            // state. CurrentCall must not be null here.
            SetRecord(SoftPhone.Instance.CurrentCall.IsRecord);
        }
        /// <summary>
        /// 挂断按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_hangup_ButtonClick(object sender, EventArgs e)
        {
            // No icon is redrawn after hang-up, so what the panel shows next depends entirely on
            // the handler.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.HANGUP, null);
        }
        /// <summary>
        /// 保持按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_hold_ButtonClick(object sender, EventArgs e)
        {
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.HOLD, null);
            // Same read-back as recording: the icon reflects CurrentCall.IsHold after the handlers
            // have run.
            SetHold(SoftPhone.Instance.CurrentCall.IsHold);
        }
        /// <summary>
        /// 转接按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_transfer_ButtonClick(object sender, EventArgs e)
        {
            // A conference call cannot be transferred; the user gets a failure message and no
            // event is raised.
            if (SoftPhone.Instance.CurrentCall.IsMeeting)
            {
                // The failure box is owned by this control, so it opens over the window that hosts
                // the panel.
                MessageBoxHelper.ShowFailure(this, AppMessage.GetMessage(Resources.MSG167));
                return;
            }

            // TransferType.TRANSFER tells the handler this is a single-party transfer. The conference
            // button sends the same Transfer event with TransferType.METTING.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.TRANSFER, TransferType.TRANSFER);
        }
        /// <summary>
        /// 键盘按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_keyboard_ButtonClick(object sender, EventArgs e)
        {
            // Only asks for the dial pad; showing it is left to the handler.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.SHOWKEYBOARD, null);
        }
        /// <summary>
        /// 会议
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_addMeeting_ButtonClick(object sender, EventArgs e)
        {
            // Unlike the transfer button, no IsMeeting check runs first, so this event is raised
            // whatever the call type.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.TRANSFER, TransferType.METTING);
        }
        /// <summary>
        /// 返回拨号界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_back_Click(object sender, EventArgs e)
        {
            // BACK carries no argument and changes no icon here.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.BACK, null);
        }
        /// <summary>
        /// 话筒静音按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_muteMic_Click(object sender, EventArgs e)
        {
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.MIC_MUTE, null);
            // The icon shows CurrentCall.MuteMic as it stands after the handlers have run, not the
            // state before the click.
            SetMicMute(SoftPhone.Instance.CurrentCall.MuteMic);
        }
        /// <summary>
        /// 喇叭静音按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_muteSpk_Click(object sender, EventArgs e)
        {
            // Same read-back as the microphone: the icon shows CurrentCall.MuteSpk as the handlers
            // left it.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.SPK_MUTE, null);
            SetSpkMute(SoftPhone.Instance.CurrentCall.MuteSpk);
        }
        /// <summary>
        /// 拖动麦克风调节器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderMicVol_Scroll(object sender, EventArgs e)
        {
            // The volume is passed as a decimal string, e.g. "25" at the top of the slider, so
            // handlers must parse it.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.MIC_VOL_CONTROL,SliderMicVol.Value.ToString());
        }
        /// <summary>
        /// 拖动喇叭调节器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SliderSpkVol_Scroll(object sender, EventArgs e)
        {
            // Same string format as the microphone slider, e.g. "15" at the designer's initial
            // position.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.SPK_VOL_CONTROL, SliderSpkVol.Value.ToString());
        }

        /// <summary>
        /// 电话键盘事件
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="eventArg"></param>
        private void PhoneKeyBoardEvent(PhoneKeyBoardEventType eventType, object eventArg)
        {
            // With no subscriber, every button does nothing to the call; the Set* calls that
            // follow only redraw the current state.
            if (ManageKeyBoardEvent == null)
            {
                return;
            }

            // The argument type depends on the action: null for toggles, hang-up, keyboard and
            // back, a TransferType for transfer and conference, and a decimal string for the
            // volume sliders.
            PhoneKeyBoardEventArgs e = new PhoneKeyBoardEventArgs();
            e.eventType = eventType;
            e.eventArg = eventArg;
            // Handlers run synchronously on the UI thread before the caller repaints its icon.
            ManageKeyBoardEvent(e);
        }

        #endregion

        /// <summary>
        /// Only fires for presses on the control's own background, because each child control
        /// receives its own mouse events.
        /// </summary>
        private void PhoneManageControl_MouseDown(object sender, MouseEventArgs e)
        {
            // The mouse capture is released first so the window can take over the drag that this
            // mouse-down started.
            WindowsAPI.ReleaseCapture();
            // Asks the window two levels up (Parent.Parent) to start a move drag, so the control
            // must stay nested exactly two levels below the window that should move.
            WindowsAPI.SendMessage(Parent.Parent.Handle, 274, 0xF012, 0);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose (disposing true).
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // toolTip1 is disposed whether or not disposing is true.
            if (toolTip1 != null)
            {
                toolTip1.Dispose();
            }
            // The base class runs last, after this control's own components have been released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit and SuspendLayout at the start are paired with EndInit, ResumeLayout and
        /// PerformLayout at the end, so all properties are applied as one batch. The six ButtonExt
        /// cells are 75×80 inside panel2, in two rows: record, hang-up and hold at y 0, and
        /// transfer, keyboard and conference at y 80, with x at 1, 76 and 151. Every click and
        /// scroll handler is attached here, so no event reaches ManageKeyBoardEvent before this
        /// method has run.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            AlvaLix.Skin.TrackBarColorTable trackBarColorTable1 = new AlvaLix.Skin.TrackBarColorTable();
            AlvaLix.Skin.TrackBarColorTable trackBarColorTable2 = new AlvaLix.Skin.TrackBarColorTable();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoneManageControl));
            this.SliderSpkVol = new AlvaLix.Skin.TrackBarEx();
            this.SliderMicVol = new AlvaLix.Skin.TrackBarEx();
            this.lb_talkTime = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.pb_muteMic = new System.Windows.Forms.PictureBox();
            this.pb_muteSpk = new System.Windows.Forms.PictureBox();
            this.pb_back = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_addMeeting = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_keyboard = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_transfer = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_hold = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_hangup = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_record = new AlvaLix.WinFormControl.ButtonExt();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SliderSpkVol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SliderMicVol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_muteMic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_muteSpk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_back)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // SliderSpkVol
            // 
            this.SliderSpkVol.AutoSize = false;
            this.SliderSpkVol.BackColor = System.Drawing.Color.Transparent;
            this.SliderSpkVol.ColorTable = trackBarColorTable1;
            this.SliderSpkVol.Location = new System.Drawing.Point(149, 209);
            this.SliderSpkVol.Maximum = 25;
            this.SliderSpkVol.Name = "SliderSpkVol";
            this.SliderSpkVol.Size = new System.Drawing.Size(80, 19);
            this.SliderSpkVol.TabIndex = 91;
            this.SliderSpkVol.TabStop = false;
            this.SliderSpkVol.TickStyle = System.Windows.Forms.TickStyle.None;
            this.SliderSpkVol.Value = 15;
            this.SliderSpkVol.Scroll += new System.EventHandler(this.SliderSpkVol_Scroll);
            // 
            // SliderMicVol
            // 
            this.SliderMicVol.AutoSize = false;
            this.SliderMicVol.BackColor = System.Drawing.Color.Transparent;
            this.SliderMicVol.ColorTable = trackBarColorTable2;
            this.SliderMicVol.Location = new System.Drawing.Point(35, 209);
            this.SliderMicVol.Maximum = 25;
            this.SliderMicVol.Name = "SliderMicVol";
            this.SliderMicVol.Size = new System.Drawing.Size(80, 19);
            this.SliderMicVol.TabIndex = 90;
            this.SliderMicVol.TabStop = false;
            this.SliderMicVol.TickStyle = System.Windows.Forms.TickStyle.None;
            this.SliderMicVol.Value = 25;
            this.SliderMicVol.Scroll += new System.EventHandler(this.SliderMicVol_Scroll);
            // 
            // lb_talkTime
            // 
            this.lb_talkTime.AutoSize = true;
            this.lb_talkTime.Location = new System.Drawing.Point(138, 174);
            this.lb_talkTime.Name = "lb_talkTime";
            this.lb_talkTime.Size = new System.Drawing.Size(35, 12);
            this.lb_talkTime.TabIndex = 85;
            this.lb_talkTime.Text = "00:00";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(53, 174);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 84;
            this.label4.Text = "通话时间";
            // 
            // pb_muteMic
            // 
            this.pb_muteMic.BackColor = System.Drawing.Color.Transparent;
            this.pb_muteMic.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_muteMic.BackgroundImage")));
            this.pb_muteMic.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_muteMic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pb_muteMic.Location = new System.Drawing.Point(10, 207);
            this.pb_muteMic.Name = "pb_muteMic";
            this.pb_muteMic.Size = new System.Drawing.Size(22, 22);
            this.pb_muteMic.TabIndex = 89;
            this.pb_muteMic.TabStop = false;
            this.pb_muteMic.Click += new System.EventHandler(this.pb_muteMic_Click);
            // 
            // pb_muteSpk
            // 
            this.pb_muteSpk.BackColor = System.Drawing.Color.Transparent;
            this.pb_muteSpk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_muteSpk.BackgroundImage")));
            this.pb_muteSpk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pb_muteSpk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pb_muteSpk.Location = new System.Drawing.Point(124, 207);
            this.pb_muteSpk.Name = "pb_muteSpk";
            this.pb_muteSpk.Size = new System.Drawing.Size(22, 22);
            this.pb_muteSpk.TabIndex = 88;
            this.pb_muteSpk.TabStop = false;
            this.pb_muteSpk.Click += new System.EventHandler(this.pb_muteSpk_Click);
            // 
            // pb_back
            // 
            this.pb_back.BackColor = System.Drawing.Color.Transparent;
            this.pb_back.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_back.BackgroundImage")));
            this.pb_back.Location = new System.Drawing.Point(207, 246);
            this.pb_back.Name = "pb_back";
            this.pb_back.Size = new System.Drawing.Size(22, 22);
            this.pb_back.TabIndex = 87;
            this.pb_back.TabStop = false;
            this.pb_back.Visible = false;
            this.pb_back.Click += new System.EventHandler(this.pb_back_Click);
            // 
            // label6
            // 
            this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
            this.label6.Location = new System.Drawing.Point(2, 193);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(232, 1);
            this.label6.TabIndex = 86;
            this.label6.Text = "label6";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.btn_addMeeting);
            this.panel2.Controls.Add(this.btn_keyboard);
            this.panel2.Controls.Add(this.btn_transfer);
            this.panel2.Controls.Add(this.btn_hold);
            this.panel2.Controls.Add(this.btn_hangup);
            this.panel2.Controls.Add(this.btn_record);
            this.panel2.Location = new System.Drawing.Point(6, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(225, 160);
            this.panel2.TabIndex = 83;
            // 
            // btn_addMeeting
            // 
            this.btn_addMeeting.BackColor = System.Drawing.Color.Transparent;
            this.btn_addMeeting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_addMeeting.BackgroundImage")));
            this.btn_addMeeting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_addMeeting.Location = new System.Drawing.Point(151, 80);
            this.btn_addMeeting.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_addMeeting.MouseEnterImg")));
            this.btn_addMeeting.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_addMeeting.MouseLeaveImg")));
            this.btn_addMeeting.Name = "btn_addMeeting";
            this.btn_addMeeting.Size = new System.Drawing.Size(75, 80);
            this.btn_addMeeting.TabIndex = 3;
            this.btn_addMeeting.TabStop = false;
            this.btn_addMeeting.TextLocation = new System.Drawing.Point(17, 0);
            this.btn_addMeeting.Texts = "label1";
            this.btn_addMeeting.TextVisible = false;
            this.btn_addMeeting.ButtonClick += new System.EventHandler(this.btn_addMeeting_ButtonClick);
            // 
            // btn_keyboard
            // 
            this.btn_keyboard.BackColor = System.Drawing.Color.Transparent;
            this.btn_keyboard.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_keyboard.BackgroundImage")));
            this.btn_keyboard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_keyboard.Location = new System.Drawing.Point(76, 80);
            this.btn_keyboard.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_keyboard.MouseEnterImg")));
            this.btn_keyboard.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_keyboard.MouseLeaveImg")));
            this.btn_keyboard.Name = "btn_keyboard";
            this.btn_keyboard.Size = new System.Drawing.Size(75, 80);
            this.btn_keyboard.TabIndex = 4;
            this.btn_keyboard.TabStop = false;
            this.btn_keyboard.TextLocation = new System.Drawing.Point(17, 0);
            this.btn_keyboard.Texts = "label1";
            this.btn_keyboard.TextVisible = false;
            this.btn_keyboard.ButtonClick += new System.EventHandler(this.btn_keyboard_ButtonClick);
            // 
            // btn_transfer
            // 
            this.btn_transfer.BackColor = System.Drawing.Color.Transparent;
            this.btn_transfer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_transfer.BackgroundImage")));
            this.btn_transfer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_transfer.Location = new System.Drawing.Point(1, 80);
            this.btn_transfer.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_transfer.MouseEnterImg")));
            this.btn_transfer.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_transfer.MouseLeaveImg")));
            this.btn_transfer.Name = "btn_transfer";
            this.btn_transfer.Size = new System.Drawing.Size(75, 80);
            this.btn_transfer.TabIndex = 2;
            this.btn_transfer.TabStop = false;
            this.btn_transfer.TextLocation = new System.Drawing.Point(17, 0);
            this.btn_transfer.Texts = "label1";
            this.btn_transfer.TextVisible = false;
            this.btn_transfer.ButtonClick += new System.EventHandler(this.btn_transfer_ButtonClick);
            // 
            // btn_hold
            // 
            this.btn_hold.BackColor = System.Drawing.Color.Transparent;
            this.btn_hold.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_hold.BackgroundImage")));
            this.btn_hold.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_hold.Location = new System.Drawing.Point(151, 0);
            this.btn_hold.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_hold.MouseEnterImg")));
            this.btn_hold.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_hold.MouseLeaveImg")));
            this.btn_hold.Name = "btn_hold";
            this.btn_hold.Size = new System.Drawing.Size(75, 80);
            this.btn_hold.TabIndex = 1;
            this.btn_hold.TabStop = false;
            this.btn_hold.TextLocation = new System.Drawing.Point(17, 0);
            this.btn_hold.Texts = "label1";
            this.btn_hold.TextVisible = false;
            this.btn_hold.ButtonClick += new System.EventHandler(this.btn_hold_ButtonClick);
            // 
            // btn_hangup
            // 
            this.btn_hangup.BackColor = System.Drawing.Color.Transparent;
            this.btn_hangup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_hangup.BackgroundImage")));
            this.btn_hangup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_hangup.Location = new System.Drawing.Point(76, 0);
            this.btn_hangup.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_hangup.MouseEnterImg")));
            this.btn_hangup.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_hangup.MouseLeaveImg")));
            this.btn_hangup.Name = "btn_hangup";
            this.btn_hangup.Size = new System.Drawing.Size(75, 80);
            this.btn_hangup.TabIndex = 1;
            this.btn_hangup.TabStop = false;
            this.btn_hangup.TextLocation = new System.Drawing.Point(17, 0);
            this.btn_hangup.Texts = "label1";
            this.btn_hangup.TextVisible = false;
            this.btn_hangup.ButtonClick += new System.EventHandler(this.btn_hangup_ButtonClick);
            // 
            // btn_record
            // 
            this.btn_record.BackColor = System.Drawing.Color.Transparent;
            this.btn_record.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_record.BackgroundImage")));
            this.btn_record.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_record.Location = new System.Drawing.Point(1, 0);
            this.btn_record.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_record.MouseEnterImg")));
            this.btn_record.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_record.MouseLeaveImg")));
            this.btn_record.Name = "btn_record";
            this.btn_record.Size = new System.Drawing.Size(75, 80);
            this.btn_record.TabIndex = 0;
            this.btn_record.TabStop = false;
            this.btn_record.TextLocation = new System.Drawing.Point(17, 0);
            this.btn_record.Texts = "label1";
            this.btn_record.TextVisible = false;
            this.btn_record.ButtonClick += new System.EventHandler(this.btn_record_ButtonClick);
            // 
            // PhoneManageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SliderSpkVol);
            this.Controls.Add(this.SliderMicVol);
            this.Controls.Add(this.pb_muteMic);
            this.Controls.Add(this.pb_muteSpk);
            this.Controls.Add(this.pb_back);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.lb_talkTime);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.panel2);
            this.Name = "PhoneManageControl";
            this.Size = new System.Drawing.Size(239, 272);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PhoneManageControl_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.SliderSpkVol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SliderMicVol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_muteMic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_muteSpk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pb_back)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
