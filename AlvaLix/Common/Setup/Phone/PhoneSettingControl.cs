/*
 * Shows and edits the user's call-binding settings: which number calls are bound to (none, a desk
 * extension or the mobile), the binding and answer modes, and whether all calls are recorded. Load
 * copies the stored server setting into the controls while the load flag keeps the change handlers
 * from marking the page as changed; after that, every control handler sets IsChanged. Excute
 * validates the chosen number, writes every control back into the same setting object, saves it to
 * the server and, when IsOK is true, turns call forwarding on or off. The radio handlers keep the
 * binding choice, the enabled number box and the binding mode consistent, forcing Conference mode
 * when mobile is chosen.
 */
using AlvaLix.Util;
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.Setup.Phone
{
    /// <summary>
    /// 通话设置
    /// </summary>
    public class PhoneSettingControl : SetupPageBase
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txbDeskPhone;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.RadioButton rbDeskPhone;
        private System.Windows.Forms.RadioButton rbMobile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txbMobile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cobBindingMode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cobAnswerMode;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.GroupBox groupBox1;
        private Label label4;
        private CheckBox cbRecordAll;
        /// <summary>
        /// Stays true while Load fills the controls, so that setting Checked, SelectedIndex and
        /// Text there does not mark the page as changed.
        /// </summary>
        private bool load = true;


        /// <summary>
        /// Read once when the page is constructed; Load fills the controls from this object, and
        /// Excute writes the edited values back into it before calling SaveSettingToServer and
        /// checking its IsOK.
        /// </summary>
        AlvaLix.Services.Sys.UserServerSetting serverSetting = AlvaLix.Services.ManagerFacade.
            MyProfileManager.SettingFromServer;

        /// <summary>
        /// Builds the controls without passing a title to the base page.
        /// </summary>
        public PhoneSettingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the page title to SetupPageBase and builds the same controls as the parameterless
        /// constructor.
        /// </summary>
        public PhoneSettingControl(string title):base(title)
        {
            InitializeComponent();
            CheckForIllegalCrossThreadCalls = false;
        }
        /// <summary>
        /// 初始化加载数据
        /// </summary>
        private void PhoneSettingControl_Load(object sender, EventArgs e)
        {
            ListItem[] bindingList = new ListItem[]{new ListItem(Setting.BindMode.MettingMode,
                Setting.BindMode.MettingMode.GetDescription()),
                new ListItem(Setting.BindMode.SwitchMode,Setting.BindMode.SwitchMode.GetDescription())
            };
            // Clearing drops the designer's placeholder strings; the code below expects only
            // ListItem entries when it casts Items and SelectedItem.
            cobBindingMode.Items.Clear();
            // Each item pairs a BindMode value with its description; the loop below compares each
            // item's Value with the stored mode to pick the selection.
            cobBindingMode.Items.AddRange(bindingList);
            for (int i = 0; i < cobBindingMode.Items.Count; i++)
            {
                // If the stored mode matches no item, no index is selected.
                if ((cobBindingMode.Items[i] as ListItem).Value.Equals(serverSetting.BindingMode))
                {
                    cobBindingMode.SelectedIndex = i;
                    break;
                }
                
            }

            // A bind type not listed here leaves every radio button as the designer set it.
            switch (serverSetting.BindType)
            {
                // These assignments run after the binding list holds ListItem entries. Checking
                // rbMobile fires its handler, which looks up Conference among those entries, so
                // with a stored mobile binding the mode shown becomes Conference even if the
                // server held another mode. The handlers also enable the matching number box.
                case Setting.BindType.None:
                    rbNone.Checked = true;
                    rbMobile.Checked = false;
                    rbDeskPhone.Checked = false;
                    break;
                case Setting.BindType.BindDeskPhone:
                    rbNone.Checked = false;
                    rbMobile.Checked = false;
                    rbDeskPhone.Checked = true;
                    break;
                case Setting.BindType.BindMobile:
                    rbNone.Checked = false;
                    rbMobile.Checked = true;
                    rbDeskPhone.Checked = false;
                    break;
            }
            txbDeskPhone.Text = serverSetting.DesktopPhone;
            if (((Contact<Chatter>)mySelfChatter).HaveMobile)
            {
                // When the contact has a mobile number, it replaces the stored one, so the
                // read-only mobile box always shows the contact's number rather than the server
                // value.
                serverSetting.Mobile = ((Contact<Chatter>)mySelfChatter).Mobile;
            }
            
            txbMobile.Text = serverSetting.Mobile;
            ListItem[] answerList = new ListItem[]{new ListItem(Setting.AnswerMode.AutoAnswer,Setting.AnswerMode.AutoAnswer.GetDescription()),
                new ListItem(Setting.AnswerMode.NotDisturb,Setting.AnswerMode.NotDisturb.GetDescription()),
            new ListItem(Setting.AnswerMode.Default,Setting.AnswerMode.Default.GetDescription())
            };
            cobAnswerMode.Items.Clear();
            // Same pattern as the binding list, in the order auto answer, do-not-disturb, default;
            // a stored answer mode with no matching item leaves nothing selected.
            cobAnswerMode.Items.AddRange(answerList);
            for (int i = 0; i < cobAnswerMode.Items.Count; i++)
            {
                if ((cobAnswerMode.Items[i] as ListItem).Value.Equals(serverSetting.AnswerMode))
                {
                    cobAnswerMode.SelectedIndex = i;
                    break;
                }
            }
            cbRecordAll.Checked = serverSetting.RecordAll;
            // From here on, edits by the user mark the page as changed; everything above sets
            // control values that fire the change handlers.
            load = false;
             
        }

        /// <summary>
        /// Validates the chosen binding, writes all fields into the server setting, saves it and
        /// updates call forwarding. Returns false with errorMsg set when a check fails.
        /// </summary>
        public override bool Excute(ref string errorMsg)
        {
            // The value returned by base.Excute is ignored; only the checks below decide this
            // method's result.
            base.Excute(ref errorMsg);
            // Without a SIP account there is nothing to bind, so the page reports success without
            // saving.
            if (mySelfChatter.SipAccount == null)
                return true;
            // IsChanged is set by the control handlers once load is false, so a page the user
            // never touched returns here without validating or saving.
            if (!IsChanged)
            {
                return true;
            }
            try
            {
                // Sets the UI culture so the resource messages below come out in the current
                // language.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(LanguageManager.CurrentLanguageName);             
                // The desk-phone checks run in order (empty, pattern, length, own account), and
                // the first failure returns with its message and focuses the box.
                if (rbDeskPhone.Checked)
                {
                    // Worked through for the desk phone: an empty or all-space entry fails first
                    // with MSG023; text that fails PhoneNoMatch gets MSG024; a matching number
                    // longer than six characters after trimming, such as 1234567, gets MSG025,
                    // while 123456 passes on; and a number equal to the user's own SIP user name
                    // gets MSG026.
                    if (txbDeskPhone.Text.Trim() == "")
                    {
                        errorMsg = AppMessage.GetMessage(Resources.MSG023);
                        txbDeskPhone.Focus();
                        // A failed check leaves the page marked as changed, so the next Excute
                        // validates again instead of returning early.
                        IsChanged = true;
                        return false;
                    }
                    else if (txbDeskPhone.Text.Trim() != "" && !CommonUtil.PhoneNoMatch(txbDeskPhone.Text))
                    {
                        errorMsg = AppMessage.GetMessage(Resources.MSG024);
                        txbDeskPhone.Focus();
                        IsChanged = true;
                        return false;
                    }
                   else if (txbDeskPhone.Text.Trim() != "" && CommonUtil.PhoneNoMatch(txbDeskPhone.Text) && txbDeskPhone.Text.Trim().Length > 6)
                    {
                        errorMsg = AppMessage.GetMessage(Resources.MSG025);
                        txbDeskPhone.Focus();
                        IsChanged = true;
                        return false;
                    }
                    else if (txbDeskPhone.Text.Trim() != "" 
                        &&txbDeskPhone.Text.Equals(AlvaLix.Services.ManagerFacade.SessionManager.Myself.SipAccount.UserName))
                    {
                        errorMsg = AppMessage.GetMessage(Resources.MSG026);
                        txbDeskPhone.Focus();
                        IsChanged = true;
                        return false;
                    }
                }
                if (rbMobile.Checked)
                {
                    // The mobile box is read-only, so its text is whatever Load put there; these
                    // checks fail when that number is empty or does not pass PhoneNoMatch.
                    if (txbMobile.Text.Trim() == "")
                    {
                        errorMsg = AppMessage.GetMessage(Resources.MSG027);
                        txbMobile.Focus();
                        IsChanged = true;
                        return false;
                    }
                    else if (txbMobile.Text.Trim() != "" && !CommonUtil.PhoneNoMatch(txbMobile.Text))
                    {
                        errorMsg = AppMessage.GetMessage(Resources.MSG028);
                        txbMobile.Focus();
                        IsChanged = true;
                        return false;
                    }
                }
                // Exactly one radio button is expected to be checked; if neither None nor desk
                // phone is checked, the binding is stored as mobile.
                if (rbNone.Checked)
                {
                    serverSetting.BindType = Setting.BindType.None;
                }
                else if (rbDeskPhone.Checked)
                {
                    serverSetting.BindType = Setting.BindType.BindDeskPhone;
                }
                else
                {
                    serverSetting.BindType = Setting.BindType.BindMobile;
                }

                // Both numbers are saved whatever the bind type, so switching back later keeps the
                // other number.
                serverSetting.DesktopPhone = txbDeskPhone.Text;
                serverSetting.Mobile = txbMobile.Text;
                // Both casts need a selected ListItem. With no selection SelectedItem is null,
                // reading Value throws, and the catch below returns false with that exception's
                // message.
                serverSetting.BindingMode = (Setting.BindMode)((cobBindingMode.SelectedItem) as ListItem).Value;
                serverSetting.AnswerMode = (Setting.AnswerMode)((cobAnswerMode.SelectedItem) as ListItem).Value;
                serverSetting.RecordAll = cbRecordAll.Checked;
                AlvaLix.Services.ManagerFacade.MyProfileManager.SaveSettingToServer();
                // IsOK reflects the outcome of the save just made; forwarding is only changed
                // after the server accepted the settings.
                if (serverSetting.IsOK)
                {
                    // Calls are forwarded to the extension only in transfer mode with a desk-phone
                    // binding; every other combination turns forwarding off.
                    if (serverSetting.BindingMode == Setting.BindMode.SwitchMode 
                        && serverSetting.BindType == Setting.BindType.BindDeskPhone)
                    {
                        // Forwards to the desk-phone number that was just saved; the other branch
                        // turns forwarding off with an empty target.
                        AlvaLix.ControlLib.Tools.VOIP.SoftPhone.Instance.ForwardCall(
                            true,serverSetting.DesktopPhone);
                    }
                    else
                    {
                        AlvaLix.ControlLib.Tools.VOIP.SoftPhone.Instance.ForwardCall(
                            false, "");
                    }
                    // Clearing the flag makes a later Excute with no edits return true at once.
                    IsChanged = false;
                    return true;
                }
                else
                {
                    // errorMsg is not set on this path, so it keeps whatever it held after
                    // base.Excute.
                    IsChanged = true;
                    return false;
                }
            }
            catch (Exception e)
            {
                // Any exception keeps the page dirty and hands its message back as the error text.
                IsChanged = true;
                errorMsg = e.Message;
                return false;
            }
        }
 
        /// <summary>
        /// Shared by both number boxes. The mobile box is read-only, so only code such as Load
        /// changes its text, and during Load the flag stops that change from counting.
        /// </summary>
        private void txb_TextChanged(object sender, EventArgs e)
        {
            if (!load)
                IsChanged = true;
        }

        /// <summary>
        /// Tag must be non-null on every combo box wired to this handler, or ToString throws; the
        /// designer sets it on both.
        /// </summary>
        private void cob_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both combo boxes share this handler; the designer Tag tells them apart.
            if (((ComboBox)sender).Tag.ToString() == "BindingMode")
            {
                ComboBox tempb = (sender as ComboBox);
                if (rbMobile.Checked)
                {
                    // Re-applies the mobile-only rule if the user picks another binding mode while
                    // mobile is checked; the reselection re-enters this handler and then stops,
                    // because Conference is already selected.
                    if ((Setting.BindMode)((tempb.SelectedItem) as ListItem).Value
                        != Setting.BindMode.MettingMode)
                    {
                        SetComboBoxSelectedIndex((sender as ComboBox), Setting.BindMode.MettingMode);
                    }
                }
            }
            // Runs for both combo boxes, including the nested call caused by reselecting
            // Conference above.
            if (!load)
                IsChanged = true;
        }

        private void rbNone_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps one binding choice checked and enables only the number box that belongs to it;
            // None disables both.
            if (rbNone.Checked)
            {
                this.rbDeskPhone.Checked = false;
                this.rbMobile.Checked = false;
                txbDeskPhone.Enabled = false;
                txbMobile.Enabled = false;
            }
            if (!load) IsChanged = true;
        }

        /// <summary>
        /// Desk phone is the only choice that enables the extension box and leaves the binding mode
        /// as the user set it, so transfer mode with forwarding can only come from this binding.
        /// </summary>
        private void rbDeskPhone_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDeskPhone.Checked)
            {
                this.rbNone.Checked = false;
                this.rbMobile.Checked = false;
                txbDeskPhone.Enabled = true;
                txbMobile.Enabled = false;
            }
            if (!load) IsChanged = true;

        }

        private void rbMobile_CheckedChanged(object sender, EventArgs e)
        {
            if (rbMobile.Checked)
            {
                this.rbNone.Checked = false;
                this.rbDeskPhone.Checked = false;
                txbDeskPhone.Enabled = false;
                txbMobile.Enabled = true;
                // Binding to a mobile only allows conference mode, so the binding mode is moved to
                // Conference whenever mobile is chosen.
                SetComboBoxSelectedIndex(cobBindingMode, Setting.BindMode.MettingMode);
            }
            if (!load) IsChanged = true;
        }

        /// <summary>
        /// Selects the first item whose value equals the mode; if none matches, the selection is
        /// left unchanged.
        /// </summary>
        private void SetComboBoxSelectedIndex(ComboBox comboBox, Setting.BindMode mode)
        {
            // Items are cast to ListItem, so this works only after Load has replaced the designer
            // strings; a string item gives null, and reading its Value throws.
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if ((Setting.BindMode)((comboBox.Items[i] as ListItem).Value) == mode)
                {
                    comboBox.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Record-all changes count as edits like the other controls; Excute copies the checkbox
        /// state into RecordAll.
        /// </summary>
        private void cbRecordAll_CheckedChanged(object sender, EventArgs e)
        {
            if (!load)
                IsChanged = true;
        }

        #region 自动生成的代码

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout: the three radio buttons and both number boxes share groupBox1, the
        /// mobile box is read-only, and both combo boxes carry the Tag read by
        /// cob_SelectedIndexChanged. Their placeholder items are replaced by ListItem entries in
        /// Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.label9 = new System.Windows.Forms.Label();
            this.txbDeskPhone = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.rbDeskPhone = new System.Windows.Forms.RadioButton();
            this.rbMobile = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.txbMobile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cobBindingMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cobAnswerMode = new System.Windows.Forms.ComboBox();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbRecordAll = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(32, 57);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(89, 12);
            this.label9.TabIndex = 46;
            this.label9.Text = "绑定电话设置：";
            // 
            // txbDeskPhone
            // 
            this.txbDeskPhone.Location = new System.Drawing.Point(141, 57);
            this.txbDeskPhone.Name = "txbDeskPhone";
            this.txbDeskPhone.Size = new System.Drawing.Size(123, 21);
            this.txbDeskPhone.TabIndex = 48;
            this.txbDeskPhone.TextChanged += new System.EventHandler(this.txb_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(22, 60);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 12);
            this.label10.TabIndex = 49;
            this.label10.Text = "分机号码：";
            // 
            // rbDeskPhone
            // 
            this.rbDeskPhone.AutoSize = true;
            this.rbDeskPhone.Location = new System.Drawing.Point(6, 35);
            this.rbDeskPhone.Name = "rbDeskPhone";
            this.rbDeskPhone.Size = new System.Drawing.Size(71, 16);
            this.rbDeskPhone.TabIndex = 50;
            this.rbDeskPhone.Text = "绑定分机";
            this.rbDeskPhone.UseVisualStyleBackColor = true;
            this.rbDeskPhone.CheckedChanged += new System.EventHandler(this.rbDeskPhone_CheckedChanged);
            // 
            // rbMobile
            // 
            this.rbMobile.AutoSize = true;
            this.rbMobile.Location = new System.Drawing.Point(6, 84);
            this.rbMobile.Name = "rbMobile";
            this.rbMobile.Size = new System.Drawing.Size(71, 16);
            this.rbMobile.TabIndex = 51;
            this.rbMobile.Text = "绑定手机";
            this.rbMobile.UseVisualStyleBackColor = true;
            this.rbMobile.CheckedChanged += new System.EventHandler(this.rbMobile_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 112);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 53;
            this.label1.Text = "手机号码：";
            // 
            // txbMobile
            // 
            this.txbMobile.BackColor = System.Drawing.Color.Gainsboro;
            this.txbMobile.Location = new System.Drawing.Point(141, 109);
            this.txbMobile.Name = "txbMobile";
            this.txbMobile.ReadOnly = true;
            this.txbMobile.Size = new System.Drawing.Size(123, 21);
            this.txbMobile.TabIndex = 52;
            this.txbMobile.TextChanged += new System.EventHandler(this.txb_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 225);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 54;
            this.label2.Text = "绑定模式：";
            // 
            // cobBindingMode
            // 
            this.cobBindingMode.FormattingEnabled = true;
            this.cobBindingMode.Items.AddRange(new object[] {
            "转接模式",
            "会议模式"});
            this.cobBindingMode.Location = new System.Drawing.Point(194, 221);
            this.cobBindingMode.Name = "cobBindingMode";
            this.cobBindingMode.Size = new System.Drawing.Size(122, 20);
            this.cobBindingMode.TabIndex = 55;
            this.cobBindingMode.Tag = "BindingMode";
            this.cobBindingMode.Text = "转接模式";
            this.cobBindingMode.SelectedIndexChanged += new System.EventHandler(this.cob_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 255);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 56;
            this.label3.Text = "应答模式：";
            // 
            // cobAnswerMode
            // 
            this.cobAnswerMode.FormattingEnabled = true;
            this.cobAnswerMode.Items.AddRange(new object[] {
            "默认设置",
            "开启自动答录",
            "开启免打扰"});
            this.cobAnswerMode.Location = new System.Drawing.Point(194, 251);
            this.cobAnswerMode.Name = "cobAnswerMode";
            this.cobAnswerMode.Size = new System.Drawing.Size(122, 20);
            this.cobAnswerMode.TabIndex = 57;
            this.cobAnswerMode.Tag = "AnswerMode";
            this.cobAnswerMode.Text = "默认设置";
            this.cobAnswerMode.SelectedIndexChanged += new System.EventHandler(this.cob_SelectedIndexChanged);
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.Location = new System.Drawing.Point(6, 11);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(83, 16);
            this.rbNone.TabIndex = 58;
            this.rbNone.Text = "不设置绑定";
            this.rbNone.UseVisualStyleBackColor = true;
            this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbNone);
            this.groupBox1.Controls.Add(this.txbDeskPhone);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.rbDeskPhone);
            this.groupBox1.Controls.Add(this.rbMobile);
            this.groupBox1.Controls.Add(this.txbMobile);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(52, 72);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(345, 143);
            this.groupBox1.TabIndex = 59;
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(32, 283);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 60;
            this.label4.Text = "录音设置：";
            // 
            // cbRecordAll
            // 
            this.cbRecordAll.AutoSize = true;
            this.cbRecordAll.Location = new System.Drawing.Point(194, 281);
            this.cbRecordAll.Name = "cbRecordAll";
            this.cbRecordAll.Size = new System.Drawing.Size(96, 16);
            this.cbRecordAll.TabIndex = 61;
            this.cbRecordAll.Text = "录制所有通话";
            this.cbRecordAll.UseVisualStyleBackColor = true;
            this.cbRecordAll.CheckedChanged += new System.EventHandler(this.cbRecordAll_CheckedChanged);
            // 
            // PhoneSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cbRecordAll);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cobAnswerMode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cobBindingMode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label9);
            this.Name = "PhoneSettingControl";
            this.Load += new System.EventHandler(this.PhoneSettingControl_Load);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cobBindingMode, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.cobAnswerMode, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.cbRecordAll, 0);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }

}
