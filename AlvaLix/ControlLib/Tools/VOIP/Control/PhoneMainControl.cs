/*
 * A softphone dialing panel that turns keypad presses, button clicks and contact picks into
 * PhoneKeyBoardEventArgs and raises them through MainKeyBoardEvent, leaving the calling itself to
 * whoever subscribes. Digits are accepted only while SoftPhone reports a successful SIP
 * registration, and each one is both reported to the host and written into txt_dtmf. txt_dtmf and
 * the date/time panel p_dateTime take turns being visible: typing a digit or clicking the date
 * area shows the text box, and clearing it through DelAllDtmf brings the date panel back.
 * SetRegisterStr may be called from any thread because it marshals itself onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Enums;
using AlvaLix.Services;
using AlvaLix.Common;
using AlvaLix.ControlLib.Contact.Select;
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    /// <summary>
    /// 音视频首页控件
    /// </summary>
    public partial class PhoneMainControl : UserControl
    {
        #region 事件
        /// <summary>
        /// 键盘事件
        /// </summary>
        public event MainKeyBoardControlHandler MainKeyBoardEvent;

        /// <summary>
        /// Replaced with a new form on every click of btn_selecrtMan and null until the first
        /// click, so getSelectContactForm returns only the most recent picker.
        /// </summary>
        private SelectContactForm selectContactForm;

        /// <summary>
        /// 获取联系人选择控件
        /// </summary>
        public SelectContactForm getSelectContactForm
        {
            get { return selectContactForm; }
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public PhoneMainControl()
        {
            // Must run first, because every control field stays null until InitializeComponent
            // creates it.
            InitializeComponent();

            // Replaces the designer's literal prompt text with the resource string, for both
            // search boxes.
            autoCompleteComboBox1.PromptMessage = Resource.Properties.Resources.DefaultSearch;
            autoCompleteComboBox1.ExternalInputText = Resource.Properties.Resources.DefaultSearch;
            autoCompleteComboBox2.PromptMessage = Resource.Properties.Resources.DefaultSearch;
            autoCompleteComboBox2.ExternalInputText = Resource.Properties.Resources.DefaultSearch;
            // Keypad digits reach this control only through this subscription.
            phoneKeyBoardControl1.KeyBoardEvent += new KeyBoardEventHandler(KeyBoardEvent);

            this.toolTip1.SetToolTip(this.btn_selecrtMan, Resource.Properties.Resources.ToolTip24);
            this.toolTip1.SetToolTip(this.btn_transferStation, Resource.Properties.Resources.ToolTip25);
            this.toolTip1.SetToolTip(this.btn_dial, Resource.Properties.Resources.ToolTip21);
            this.toolTip1.SetToolTip(this.btn_cancel, Resource.Properties.Resources.ToolTip22);
            this.toolTip1.SetToolTip(this.btn_hangup, Resource.Properties.Resources.ToolTip23);
            this.toolTip1.SetToolTip(this.btn_setting, Resource.Properties.Resources.ToolTip26);
            this.toolTip1.SetToolTip(this.btn_callLog, Resource.Properties.Resources.ToolTip27);
        }
        /// <summary>
        /// 键盘事件
        /// </summary>
        /// <param name="dtmf"></param>
        private void KeyBoardEvent(string dtmf)
        {
            // Outside a successful registration, keypad digits are dropped entirely. Otherwise the
            // host receives the DTMF event first, and only then is the digit added to the text
            // box.
            if (SoftPhone.Instance.RegisterState == PhoneStatus.SipRegisterState.SUCCESS)
            {
                PhoneKeyBoardEvent(PhoneKeyBoardEventType.DTMF, dtmf);
                SetSoftPhoneDtmf(dtmf);
            }
        }

        /// <summary>
        /// 接受键盘事件
        /// </summary>
        public void ReceiveKeyBoardInput(KeyEventArgs keyEvent)
        {
            // Forwards key input from the host to the keypad control, which is the same call
            // txt_dtmf_KeyDown makes for keys typed into the text box.
            phoneKeyBoardControl1.ReceiveKeyBoardInput(keyEvent);
        }
        #region 设置输入框的文本
        /// <summary>
        /// 设置输入框的文本
        /// </summary>
        /// <param name="dtmf"></param>
        private void SetSoftPhoneDtmf(string dtmf)
        {
            // Showing the input box hides the date panel, so only one of the two is visible at a
            // time.
            txt_dtmf.Visible = true;
            p_dateTime.Visible = false;
            // With the caret at the end, the digit is appended and the caret moves to the new end:
            // "123" with the caret at 3 plus "4" gives "1234" with the caret at 4.
            if (txt_dtmf.SelectionStart == txt_dtmf.Text.Length || (txt_dtmf.SelectionStart == 0 && txt_dtmf.Text.Length == 0))
            {
                txt_dtmf.Text += dtmf;
                txt_dtmf.SelectionStart = txt_dtmf.Text.Length;
            }
            else
            {
                // Otherwise the digit is inserted at the caret and the caret moves one position
                // right: "123" with the caret at 1 plus "9" gives "1923" with the caret at 2.
                int index = txt_dtmf.SelectionStart + 1;
                txt_dtmf.Text = txt_dtmf.Text.Insert(txt_dtmf.SelectionStart, dtmf);
                txt_dtmf.SelectionStart = index;
            }
        }
        /// <summary>
        /// 删除输入框的文本
        /// </summary>
        private void DelSoftPhoneDtmf()
        {
            // Nothing is deleted when the box is empty or when it holds exactly the MSG132 message
            // text.
            if (!string.IsNullOrEmpty(txt_dtmf.Text) && !txt_dtmf.Text.Equals(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG132)))
            {
                if (txt_dtmf.SelectionStart == txt_dtmf.Text.Length || (txt_dtmf.SelectionStart == 0 && txt_dtmf.Text.Length == 0))
                {
                    // With the caret at the end, the last character is removed: "1234" becomes
                    // "123".
                    txt_dtmf.Text = txt_dtmf.Text.Substring(0, txt_dtmf.Text.Length - 1);
                    txt_dtmf.SelectionStart = txt_dtmf.Text.Length;
                }
                else
                {
                    // A caret at position 0 has nothing before it to delete, so the method returns
                    // and the text stays as it was.
                    if (txt_dtmf.SelectionStart == 0)
                        return;
                    // Removes the character just before the caret: "1234" with the caret at 2
                    // becomes "134" with the caret at 1.
                    int index = txt_dtmf.SelectionStart - 1;
                    txt_dtmf.Text = txt_dtmf.Text.Remove(index, 1);
                    txt_dtmf.SelectionStart = index;
                }
            }
            // Once the last digit has been removed, the panel swaps back to the date/time view.
            if (string.IsNullOrEmpty(txt_dtmf.Text))
            {
                DelAllDtmf();
            }
        }
        /// <summary>
        /// 删除输入框的文本
        /// </summary>
        private void DelAllDtmf()
        {
            // Clears the digits and restores the date/time view; dialing, hanging up and leaving
            // an empty box all end here.
            txt_dtmf.Text = "";
            txt_dtmf.Visible = false;
            p_dateTime.Visible = true;
        }
        #endregion
        #region 公共方法
        #region 设置时间
        /// <summary>
        /// 设置时间
        /// </summary>
        /// <param name="time"></param>
        public void SetTime(string time)
        {
            lb_time.Text = time;
            // The time and the registration string share one spot in the panel, because
            // SetRegisterStr places lb_regStr at lb_time's Y, so only one of them is shown.
            lb_time.Visible = true;
            lb_regStr.Visible = false;
        }
        /// <summary>
        /// 显示Sip注册信息
        /// </summary>
        /// <param name="regStr"></param>
        public void SetRegisterStr(string regStr)
        {
            if (InvokeRequired)
            {
                // BeginInvoke is asynchronous, so when this is called off the UI thread it returns
                // before the label has been updated.
                BeginInvoke(new SetRegisterStrDelegate(SetRegisterStr), new object[] { regStr });
                return;
            }
            lb_time.Visible = false;
            lb_regStr.Visible = true;
            lb_regStr.Text = regStr;
            // Centers the auto-sized label using the whole control's width: a Width of 239 and a
            // label width of 99 give an X of 70.
            int point = (this.Width - lb_regStr.Width) / 2;
            lb_regStr.Location = new Point(point, lb_time.Location.Y);
        }
        /// <summary>
        /// 设置日期
        /// </summary>
        /// <param name="date"></param>
        public void SetDate(string date)
        {
            lb_date.Text = date;
            // Centers the label using its preferred width inside p_dateTime: a panel width of 238
            // and a preferred width of 100 give an X of 69.
            lb_date.Location = new Point((p_dateTime.Width - lb_date.PreferredSize.Width) / 2, lb_date.Location.Y);
        }
        #endregion
        #endregion
        #region 事件处理
        /// <summary>
        /// 拨号（转分机）事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_transferStation_ButtonClick(object sender, EventArgs e)
        {
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.TRANSFER, TransferType.NONE);
        }
        /// <summary>
        /// 拨号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_dial_Click(object sender, EventArgs e)
        {
            // The current text is sent even when it is empty, and it is cleared only after the
            // host has handled the event.
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.DIAL, txt_dtmf.Text);
            DelAllDtmf();
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            DelSoftPhoneDtmf();
        }
        /// <summary>
        /// 挂断电话
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_hangup_Click(object sender, EventArgs e)
        {
            // The typed digits are cleared before the hang-up event is raised.
            DelAllDtmf();
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.HANGUP, null);
        }
        /// <summary>
        /// 打开设置窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_setting_Click(object sender, EventArgs e)
        {
            // Reuses the single setup form, switches it to the phone page, and restores it if it
            // was minimized.
            AlvaLix.Common.Setup.SetupForm form = AlvaLix.Common.Setup.SetupForm.GetInstance();
            form.ChangePanel(AlvaLix.Common.Setup.SetupForm.SetupFormType.PHONE);
            form.Show();
            form.WindowState = FormWindowState.Normal;
        }
        /// <summary>
        /// 打开通话记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_callLog_ButtonClick(object sender, EventArgs e)
        {
            PhoneKeyBoardEvent(PhoneKeyBoardEventType.SHOWCALLLOG, null);
        }
        /// <summary>
        /// Every button, key and keypad action passes through here; when nothing is subscribed, the
        /// event is dropped without any notice.
        /// </summary>
        void PhoneKeyBoardEvent(PhoneKeyBoardEventType eventType, object eventArg)
        {
            if (MainKeyBoardEvent == null)
                return;
            PhoneKeyBoardEventArgs args = new PhoneKeyBoardEventArgs();
            args.eventType = eventType;
            args.eventArg = eventArg;
            MainKeyBoardEvent(args);
        }
        /// <summary>
        /// 打开联系人选择页面选择人打电话
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_selecrtMan_Click(object sender, EventArgs e)
        {
            selectContactForm = new SelectContactForm();
            AlvaLix.Common.Select.FilterConditions fc = new AlvaLix.Common.Select.FilterConditions();
            fc.HasPhone = true;
            // The picker is limited to contacts that have a phone and to a single selection.
            fc.IsOnlyOne = true;
            selectContactForm.Conditions = fc;
            if (Skin.DialogFormManager.ShowDialog(selectContactForm, this.ParentForm) == DialogResult.OK)
            {
                string error = string.Empty;
                // An OK with no selection shows an error and dials nothing. GetResults is called
                // again below, and its error text is not read in either call.
                if (selectContactForm.GetResults(ref error).Count <= 0)
                {
                    MessageBoxHelper.ShowError(this, Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG078));
                    return;
                }
                IContact contact = selectContactForm.GetResults(ref error)[0] as IContact;
                string phone = string.Empty ;
                // For colleagues the number is chosen in this order: SIP extension, then telephone
                // extension, then mobile. Every other contact uses its mobile number. If the
                // result is empty, no dial event is raised.
                if (contact is IColleague)
                {
                    IColleague collengue = contact as IColleague;
                    if (!string.IsNullOrEmpty(collengue.SipExt))
                    {
                        phone = collengue.SipExt;
                    }
                    else if (!string.IsNullOrEmpty(collengue.TelephoneExt))
                    {
                        phone = collengue.TelephoneExt;
                    }
                    else
                    {
                        phone = collengue.Mobile;
                    }
                }
                else
                {
                    phone = contact.Mobile;
                }
                if (!string.IsNullOrEmpty(phone))
                {
                    PhoneKeyBoardEvent(PhoneKeyBoardEventType.DIAL, phone);
                }
            }
        }
        /// <summary>
        /// 处理键盘按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_dtmf_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter dials what has been typed. Any other key is forwarded to the keypad, so typed
            // digits follow the same path as clicked ones.
            if (e.KeyCode == Keys.Enter)
            {
                PhoneKeyBoardEvent(PhoneKeyBoardEventType.DIAL, txt_dtmf.Text);
                DelAllDtmf();
                return;
            }
            phoneKeyBoardControl1.ReceiveKeyBoardInput(e);
        }
        /// <summary>
        /// 处理键盘按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_dtmf_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Suppresses every character except backspace (8), so text reaches the box only
            // through SetSoftPhoneDtmf, while backspace keeps the TextBox's own deletion.
            if(e.KeyChar != (char)8)
            e.Handled = true;
        }
        /// <summary>
        /// 点击时间日期区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void p_dateTime_Click(object sender, EventArgs e)
        {
            // Clicking the date area opens the input box and gives it focus, but only while
            // registration has succeeded.
            if (SoftPhone.Instance.RegisterState == PhoneStatus.SipRegisterState.SUCCESS)
            {
                txt_dtmf.Visible = true;
                p_dateTime.Visible = false;
                txt_dtmf.Focus();
            }
        }
        /// <summary>
        /// 拨打电话输入框失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txt_dtmf_Leave(object sender, EventArgs e)
        {
            // Leaving the box while it is empty restores the date panel; if it holds digits, it
            // stays visible.
            if (string.IsNullOrEmpty(txt_dtmf.Text))
            {
                DelAllDtmf();
            }
        }

        private void panel5_MouseDown(object sender, MouseEventArgs e)
        {
            // Releases the mouse capture and sends the parent a system move command with the
            // caption hit-test, so dragging the panel moves the parent window.
            WindowsAPI.ReleaseCapture();
            WindowsAPI.SendMessage(this.Parent.Handle, WindowsAPI.WM_SYSCOMMAND, WindowsAPI.SC_MOVE + WindowsAPI.HTCAPTION, 0);
        }

        #endregion
    }
}
