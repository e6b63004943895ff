/*
 * Collects a user name, password, online status and two login options, and prefills them from
 * locally saved accounts. OnLoad fills the account combo box and applies the settings of the
 * last-logged-in or first saved account through ApplyAccountSetting. Selecting, typing or removing
 * an account keeps the password, status and options in step: they are either reapplied or reset.
 * On a valid click, login builds a LocalAccount, exposes it through CurrentAccount and closes with
 * DialogResult.OK. A close without that path marks MainForm's close type instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Services;
using AlvaLix.Setting;
using AlvaLix.ControlLib;
using AlvaLix.Skin;
using AlvaLix.Login;
using AlvaLix.Util;
using AlvaLix.Main;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Forms.Login
{
    /// <summary>
    /// 用户登录窗口
    /// </summary>
    public class LoginForm : LoginFormBase
    {
        private System.ComponentModel.IContainer components = null;
        private AlvaLix.Skin.TextBoxBase passwordTextBox;
        private System.Windows.Forms.CheckBox remPasswordCB;
        private System.Windows.Forms.CheckBox autoLoginCB;
        private AlvaLix.Skin.ButtonBase loginButton;
        private System.ComponentModel.BackgroundWorker loginWorker;
        private AlvaLix.Main.LoginStatusList1 stateListControl1;
        private AlvaLix.Login.LoginComboBox1 accountComboBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label lbFindPassword;
        private AlvaLix.Skin.ButtonBase btnNetSetting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        Size origSize = new Size(230, 510);

        SessionManager sessionManager = ManagerFacade.SessionManager;
        /// <summary>
        /// Set only by loginButton_Click just before Close, and read by LoginForm_FormClosing to
        /// tell a completed login from a cancelled one.
        /// </summary>
        private bool loginSucess;
        /// <summary>
        /// Assigned only after the login checks pass, so it stays null on a form closed any other
        /// way.
        /// </summary>
        private LocalAccount currentAccount;
        

        /// <summary>
        /// 构造函数
        /// </summary>
        public LoginForm()
        {
            // Must run first, because every following line uses controls created there. It also
            // sets Text to empty, which the next line overwrites.
            InitializeComponent();

            this.Text = ApplicationInfo.Title;
            // These values replace the designer's empty DefaultString and false SetDefaultString
            // with resource strings.
            passwordTextBox.SetDefaultString = true;
            passwordTextBox.DefaultString = AlvaLix.Resource.Properties.Resources.MSG155;
            accountComboBox.SetDefaultString = true;
            accountComboBox.DefaultString = AlvaLix.Resource.Properties.Resources.MSG154;
            // This is wired here rather than in the designer. Typing a name that matches no saved
            // account clears the password and options, so one account's saved password is never
            // offered for another name.
            accountComboBox.TextChanged += new EventHandler(accountComboBox_TextChanged);
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the click, check, hover, combo box and FormClosing handlers,
        /// and makes loginButton the AcceptButton so Enter starts a login.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.loginWorker = new System.ComponentModel.BackgroundWorker();
            this.loginButton = new AlvaLix.Skin.ButtonBase();
            this.autoLoginCB = new System.Windows.Forms.CheckBox();
            this.remPasswordCB = new System.Windows.Forms.CheckBox();
            this.passwordTextBox = new AlvaLix.Skin.TextBoxBase();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbFindPassword = new System.Windows.Forms.Label();
            this.btnNetSetting = new AlvaLix.Skin.ButtonBase();
            this.accountComboBox = new AlvaLix.Login.LoginComboBox1();
            this.stateListControl1 = new AlvaLix.Main.LoginStatusList1();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // loginWorker
            // 
            this.loginWorker.WorkerReportsProgress = true;
            // 
            // loginButton
            // 
            this.loginButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.loginButton.BackColor = System.Drawing.Color.Transparent;
            this.loginButton.Location = new System.Drawing.Point(274, 231);
            this.loginButton.Name = "loginButton";
            this.loginButton.Size = new System.Drawing.Size(91, 25);
            this.loginButton.TabIndex = 6;
            this.loginButton.Text = "登录";
            this.loginButton.UseVisualStyleBackColor = true;
            this.loginButton.Click += new System.EventHandler(this.loginButton_Click);
            // 
            // autoLoginCB
            // 
            this.autoLoginCB.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.autoLoginCB.AutoSize = true;
            this.autoLoginCB.BackColor = System.Drawing.Color.Transparent;
            this.autoLoginCB.Font = new System.Drawing.Font("宋体", 9F);
            this.autoLoginCB.Location = new System.Drawing.Point(287, 200);
            this.autoLoginCB.Name = "autoLoginCB";
            this.autoLoginCB.Size = new System.Drawing.Size(72, 16);
            this.autoLoginCB.TabIndex = 4;
            this.autoLoginCB.Text = "自动登录";
            this.autoLoginCB.UseVisualStyleBackColor = false;
            this.autoLoginCB.CheckedChanged += new System.EventHandler(this.autoLoginCB_CheckedChanged);
            // 
            // remPasswordCB
            // 
            this.remPasswordCB.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.remPasswordCB.AutoSize = true;
            this.remPasswordCB.BackColor = System.Drawing.Color.Transparent;
            this.remPasswordCB.Font = new System.Drawing.Font("宋体", 9F);
            this.remPasswordCB.Location = new System.Drawing.Point(136, 200);
            this.remPasswordCB.Name = "remPasswordCB";
            this.remPasswordCB.Size = new System.Drawing.Size(72, 16);
            this.remPasswordCB.TabIndex = 3;
            this.remPasswordCB.Text = "记住密码";
            this.remPasswordCB.UseVisualStyleBackColor = false;
            this.remPasswordCB.CheckedChanged += new System.EventHandler(this.remPasswordCB_CheckedChanged);
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.passwordTextBox.BackColor = System.Drawing.Color.Transparent;
            this.passwordTextBox.DefaultString = "";
            this.passwordTextBox.Ico = null;
            this.passwordTextBox.IcoPadding = new System.Windows.Forms.Padding(3, 3, 0, 0);
            this.passwordTextBox.Isico = false;
            this.passwordTextBox.Lines = new string[0];
            this.passwordTextBox.Location = new System.Drawing.Point(105, 168);
            this.passwordTextBox.Margin = new System.Windows.Forms.Padding(4);
            this.passwordTextBox.MaxLength = 32767;
            this.passwordTextBox.Multiline = false;
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.ReadOnly = false;
            this.passwordTextBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.passwordTextBox.SetDefaultString = false;
            this.passwordTextBox.Size = new System.Drawing.Size(172, 22);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.UseSystemPasswordChar = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 132);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(88, 88);
            this.pictureBox1.TabIndex = 40;
            this.pictureBox1.TabStop = false;
            // 
            // lbFindPassword
            // 
            this.lbFindPassword.AutoSize = true;
            this.lbFindPassword.BackColor = System.Drawing.Color.Transparent;
            this.lbFindPassword.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(92)))), ((int)(((byte)(177)))));
            this.lbFindPassword.Location = new System.Drawing.Point(285, 173);
            this.lbFindPassword.Name = "lbFindPassword";
            this.lbFindPassword.Size = new System.Drawing.Size(53, 12);
            this.lbFindPassword.TabIndex = 7;
            this.lbFindPassword.Text = "找回密码";
            this.lbFindPassword.Click += new System.EventHandler(this.lbFindPassword_Click);
            this.lbFindPassword.MouseEnter += new System.EventHandler(this.lbFindPassword_MouseEnter);
            this.lbFindPassword.MouseLeave += new System.EventHandler(this.lbFindPassword_MouseLeave);
            // 
            // btnNetSetting
            // 
            this.btnNetSetting.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnNetSetting.BackColor = System.Drawing.Color.Transparent;
            this.btnNetSetting.Location = new System.Drawing.Point(13, 231);
            this.btnNetSetting.Name = "btnNetSetting";
            this.btnNetSetting.Size = new System.Drawing.Size(104, 25);
            this.btnNetSetting.TabIndex = 5;
            this.btnNetSetting.Text = "网络设置";
            this.btnNetSetting.UseVisualStyleBackColor = true;
            this.btnNetSetting.Click += new System.EventHandler(this.btnNetSetting_Click);
            // 
            // accountComboBox
            // 
            this.accountComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.accountComboBox.BackColor = System.Drawing.Color.Transparent;
            this.accountComboBox.DefaultString = "";
            this.accountComboBox.Location = new System.Drawing.Point(105, 141);
            this.accountComboBox.Margin = new System.Windows.Forms.Padding(4);
            this.accountComboBox.MinimumSize = new System.Drawing.Size(100, 21);
            this.accountComboBox.Name = "accountComboBox";
            this.accountComboBox.SelectItem = null;
            this.accountComboBox.SetDefaultString = false;
            this.accountComboBox.Size = new System.Drawing.Size(172, 21);
            this.accountComboBox.TabIndex = 0;
            this.accountComboBox.ItemRemove += new AlvaLix.Login.LoginComboBox1.ItemRemoveEventHandler(this.accountComboBox_ItemRemove);
            this.accountComboBox.SelectedIndexChanged += new AlvaLix.Login.LoginComboBox1.SelectedIndexChangedEventHandler(this.accountComboBox_SelectedIndexChanged);
            // 
            // stateListControl1
            // 
            this.stateListControl1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.stateListControl1.BackColor = System.Drawing.Color.Transparent;
            this.stateListControl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.stateListControl1.Location = new System.Drawing.Point(103, 198);
            this.stateListControl1.Margin = new System.Windows.Forms.Padding(0);
            this.stateListControl1.Name = "stateListControl1";
            this.stateListControl1.Size = new System.Drawing.Size(30, 20);
            this.stateListControl1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(59, 148);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 44;
            this.label1.Text = "用户名";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(59, 173);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 44;
            this.label2.Text = "密  码";
            // 
            // LoginForm
            // 
            this.AcceptButton = this.loginButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(174)))), ((int)(((byte)(233)))));
            this.BacklightImg = AlvaLix.ControlLib.Properties.Resources.Login_Bg;
            this.ClientSize = new System.Drawing.Size(377, 269);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbFindPassword);
            this.Controls.Add(this.accountComboBox);
            this.Controls.Add(this.stateListControl1);
            this.Controls.Add(this.loginButton);
            this.Controls.Add(this.autoLoginCB);
            this.Controls.Add(this.remPasswordCB);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.btnNetSetting);
            this.FormSystemBtnSet = AlvaLix.Skin.FormSystemBtn.btnMiniAndbtnClose;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "LoginForm";
            this.Text = "";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LoginForm_FormClosing);
            this.Controls.SetChildIndex(this.btnNetSetting, 0);
            this.Controls.SetChildIndex(this.passwordTextBox, 0);
            this.Controls.SetChildIndex(this.remPasswordCB, 0);
            this.Controls.SetChildIndex(this.autoLoginCB, 0);
            this.Controls.SetChildIndex(this.loginButton, 0);
            this.Controls.SetChildIndex(this.stateListControl1, 0);
            this.Controls.SetChildIndex(this.accountComboBox, 0);
            this.Controls.SetChildIndex(this.lbFindPassword, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        void accountComboBox_TextChanged(object sender, EventArgs e)
        {
            bool exist = false;
            // Every item is scanned on each text change. Empty text matches no item unless a label
            // is empty, so clearing the box also resets the fields.
            for (int i = 0; i < accountComboBox.Item.Count; i++)
            {
                // The match is exact and case-sensitive against the item labels. A name differing
                // only in case counts as unknown and resets the fields.
                if (accountComboBox.Item[i].Label.Equals(accountComboBox.Text))
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                passwordTextBox.Text = "";
                stateListControl1.CurrentStatus = OnlineStatus.Online;
                remPasswordCB.Checked = false;
                autoLoginCB.Checked = false;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //载入登录窗口坐标 
            this.Top = (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2;
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.Width) / 2;

            //自动填充已有帐号
            List<LocalAccount> accountList = ManagerFacade.SystemManager.GetAllLocalAccounts();
            // If the lookup returns null, nothing is added and no settings are applied, so the
            // controls keep their designer values.
            if (accountList != null)
            {
                foreach (LocalAccount account in accountList)
                {
                    // Each item carries the LocalAccount as its Value and the UserName as its
                    // Label. TextChanged matches the Label, and the selection and removal handlers
                    // cast the Value back.
                    ListItem item = new ListItem(account, account.UserName);
                    accountComboBox.Item.Add(item);
                }
                // The last logged-in account takes precedence over the first saved one. Its item
                // is a new ListItem built from that account, not one taken from the list just
                // filled.
                if (IsLogForm.LastLoginAccount != null)
                {
                    accountComboBox.SelectItem = new ListItem(IsLogForm.LastLoginAccount, IsLogForm.LastLoginAccount.UserName);
                    this.ApplyAccountSetting(IsLogForm.LastLoginAccount);
                }
                else if (accountList.Count > 0)
                {
                    accountComboBox.SelectItem = new ListItem(accountList[0], accountList[0].UserName);
                    this.ApplyAccountSetting(accountList[0]);
                }
                else
                {
                    // With no saved accounts, every option is reset to its default.
                    this.ApplyAccountSetting(null);
                }

            }
        }

        /// <summary>
        /// 登陆按钮单击事件 
        /// </summary>
        private void loginButton_Click(object sender, EventArgs e)
        {
            // Only the user name is trimmed. The password is taken as typed, so a password of only
            // spaces passes the empty check.
            string account = accountComboBox.Text.Trim();
            string password = passwordTextBox.Text;

            //用户合法性验证
            if (account.Length == 0)
            {
                // The checks run in order (name, password, server) and stop at the first failure,
                // so only one message is shown per click.
                MessageBoxHelper.ShowFailure(this, AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG038));
                return;
            }
            if (password.Length == 0)
            {
                MessageBoxHelper.ShowFailure(this, AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG039));
                return;
            }

            //验证组件相关设置
            NetSetting net = NetSetting.Instance;
            // With no server configured, the settings dialog opens and the login is abandoned. The
            // user must click login again after saving a server.
            if (string.IsNullOrEmpty(net.Server))
            {
                MessageBoxHelper.ShowFailure(this, AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG040));
                DialogFormManager.ShowDialog(new NetSettingForm(), this);
                return;
            }

            //获得登录账户对象
            currentAccount = ManagerFacade.SystemManager.GetLocalAccount(account);
            if (currentAccount == null)
            {
                currentAccount = new LocalAccount(account);
            }
            // The form's current values overwrite whatever the saved account held, including its
            // remembered password and options.
            currentAccount.Password = password;
            currentAccount.IsAutoLogin = autoLoginCB.Checked;
            currentAccount.IsRememberPassword = remPasswordCB.Checked;
            currentAccount.OnlineStatus = stateListControl1.CurrentStatus;

            //开始登陆,登录成功后退出登录窗口.
            this.DialogResult = DialogResult.OK;
            loginSucess = true;
            this.Close();
        }

        /// <summary>
        /// 设置登录状态、登录选项、登录密码
        /// </summary>
        /// <param name="account">本地账户</param>
        private void ApplyAccountSetting(LocalAccount account)
        {
            // Called from OnLoad and on every selection change. A null account resets all fields.
            if (account != null)
            {
                // The saved status is restored as well as the password options, so each account
                // logs in with its last chosen status.
                stateListControl1.CurrentStatus = account.OnlineStatus;

                if (account.IsRememberPassword)
                {
                    // Setting this check box fires remPasswordCB_CheckedChanged. Unchecking it
                    // clears auto-login, which the next statement then sets again from the
                    // account.
                    passwordTextBox.Text = account.Password;
                    remPasswordCB.Checked = true;
                }
                else
                {
                    passwordTextBox.Text = "";
                    remPasswordCB.Checked = false;
                }

                // This is set after the remember-password box. Checking auto-login here then
                // forces remember-password on, even if the account had it off.
                autoLoginCB.Checked = account.IsAutoLogin;
            }
            else
            {
                //假使没这个account，就是所有设置重置
                stateListControl1.CurrentStatus = OnlineStatus.Online;
                // Clearing remember-password would also clear auto-login through its handler. The
                // explicit assignment keeps the reset complete either way.
                passwordTextBox.Text = "";
                remPasswordCB.Checked = false;
                autoLoginCB.Checked = false;
            }
        }

       

        private void accountComboBox_ItemRemove(object sender, ItemRemoveEventArgs e)
        {
            // Removal happens only on a Yes answer. Any other result cancels it.
            string message = AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG041);
            if (MessageBoxHelper.Confirm(this, message) == DialogResult.Yes)
            {
                // e.Index refers to the item list filled in OnLoad, so the stored Value is the
                // LocalAccount added there.
                LocalAccount account = accountComboBox.Item[e.Index].Value as LocalAccount;
                ManagerFacade.SystemManager.RemoveAccount(account);

                // The visible fields are cleared only when the removed account is the one
                // currently shown in the box.
                if (account.UserName == accountComboBox.Text)
                {
                    passwordTextBox.Text = "";
                    stateListControl1.CurrentStatus = OnlineStatus.Online;
                    remPasswordCB.Checked = false;
                    autoLoginCB.Checked = false;
                }

            }
            else
            {
                // Setting IfCancel tells the combo box to keep the item after the user declines
                // the removal.
                e.IfCancel = true;
            }
        }

        private void accountComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If the Value is not a LocalAccount, the cast gives null and ApplyAccountSetting
            // resets every field.
            LocalAccount account = accountComboBox.SelectItem.Value as LocalAccount;
            ApplyAccountSetting(account);

        }

        /// <summary>
        /// Together with remPasswordCB_CheckedChanged, this keeps the rule that auto-login implies
        /// remembering the password. Each handler may fire the other, but the states settle after
        /// one round.
        /// </summary>
        private void autoLoginCB_CheckedChanged(object sender, EventArgs e)
        {
            // Example: checking auto-login sets remember-password to true. Its handler then sees
            // it checked and changes nothing.
            if (autoLoginCB.Checked)
            {
                remPasswordCB.Checked = true;
            }
        }

        private void remPasswordCB_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.remPasswordCB.Checked)
            {
                // Example: unchecking remember-password clears auto-login. That handler then sees
                // it unchecked and leaves remember-password alone.
                this.autoLoginCB.Checked = false;
            }
        }
        //公共属性CurrentAccount
        public LocalAccount CurrentAccount
        {
            get { return currentAccount; }
        }

        private void LoginForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing without a successful login marks the main form's close type, so callers can
            // tell that the login was cancelled.
            if (!loginSucess)
            {
                // Set only on a close without a successful login, so the flag is left unchanged
                // after a completed login.
                MainForm.mainFormCloseType = CloseType.OtherFormClose;
            }
        }

        /// <summary>
        /// 找回密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbFindPassword_Click(object sender, EventArgs e)
        {
            // Shown modally over the login form, so the form stays open with its fields intact.
            InfoForm infoform = new InfoForm();
            DialogFormManager.ShowDialog(infoform, this);
        }

        private void lbFindPassword_MouseEnter(object sender, EventArgs e)
        {
            // The underline on hover marks the label as clickable. Each call creates a new Font at
            // the fixed 9-point size.
            lbFindPassword.Font = new Font(this.Font.Name, 9.0f, FontStyle.Underline);
        }

        private void lbFindPassword_MouseLeave(object sender, EventArgs e)
        {
            // Restores the regular style at the same fixed size used for the hover font.
            lbFindPassword.Font = new Font(this.Font.Name, 9.0f, FontStyle.Regular);
        }

        /// <summary>
        /// 网络设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNetSetting_Click(object sender, EventArgs e)
        {
            // Opens the same settings dialog that the login click shows when no server is
            // configured.
            DialogFormManager.ShowDialog(new NetSettingForm(), this);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
        }

        private void LoginForm_Load(object sender, EventArgs e)
        {
        }


    }
}

namespace AlvaLix.Login
{
    /// <summary>
    /// Event data for removing a saved account from the combo box. Index points into
    /// accountComboBox.Item, and a handler sets IfCancel to keep the item.
    /// </summary>
    public class ItemRemoveEventArgs
    {
        /// <summary>
        /// Fixed at construction, with no setter, so a handler cannot redirect which item is
        /// removed.
        /// </summary>
        private int index;
        private bool ifCancle;

        public int Index
        {
            get { return index; }
        }

        public bool IfCancel
        {
            get { return ifCancle; }
            set { ifCancle = value; }
        }

        /// <summary>
        /// The caller supplies the starting cancel state. A handler may then change it through
        /// IfCancel before the combo box acts on it.
        /// </summary>
        public ItemRemoveEventArgs(int index, bool ifCancle)
        {
            this.index = index;
            this.ifCancle = ifCancle;
        }

    }
}
