/*
 * A settings page shows startup, login, sound, hotkey, auto-away and language options in WinForms
 * controls and writes them back when Excute is called. The titled constructor takes the per-user
 * login settings and the session's user settings. The Load handler fills the combo boxes, selects
 * the stored values, and then clears the load flag so that later change events set IsChanged.
 * Excute does nothing unless IsChanged is set. It updates the registry Run entry first, then
 * copies control values into loginSetting, userBaseSetting and InitialSettings. Hotkeys are stored
 * as "<modifier>,<char code>" text, which the two Load helpers parse back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlvaLix.Services;
using AlvaLix.Setting;
using System.Resources;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.Setup.Sys
{
    public class SysSettingControl : SetupPageBase
    {
        /// <summary>
        /// Only the titled constructor sets this field and the next one. Both Load and Excute read
        /// them.
        /// </summary>
        LoginSetting loginSetting;
        UserBaseSetting userBaseSetting;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbAutoStart;
        private System.Windows.Forms.RadioButton rbClose;
        private System.Windows.Forms.RadioButton rbOpen;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbRemPassword;
        private System.Windows.Forms.CheckBox cbAutoLogin;
        /// <summary>
        /// This box and cbCaptureScreenB keep the designer's plain strings "A" to "Z". Load never
        /// replaces them, so IndexOf and Convert.ToChar work on those strings.
        /// </summary>
        private System.Windows.Forms.ComboBox cbGetMsgB;
        private System.Windows.Forms.ComboBox cbCaptureScreenB;
        private System.Windows.Forms.ComboBox cbSendMsg;
        private System.Windows.Forms.ComboBox cbGetMsgA;
        private System.Windows.Forms.ComboBox cbCaptureScreenA;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// The range is 1 to 60, and the value starts at 5 until Load assigns the stored
        /// StatusTime.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudStatusTime;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox cbStatusSwitch;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cobLanguage;
        private System.Windows.Forms.Label lbWarning;

        /// <summary>
        /// This constructor only builds the controls. loginSetting and userBaseSetting stay null.
        /// </summary>
        public SysSettingControl()
        {
            InitializeComponent();
        }
        public SysSettingControl(string title)
            : base(title)
        {
            InitializeComponent();

            // The designer text is cleared, so the warning appears only after Excute stores a
            // different language.
            lbWarning.Text = "";
            // Login options are kept per user name.
            loginSetting = new LoginSetting(mySelfChatter.UserName);
            // Excute assigns into this object's properties directly.
            userBaseSetting = ManagerFacade.SessionManager.Myself.UserBaseSetting;
            // This is a static Control property, so it turns off the cross-thread check for every
            // control in the process, not only this page.
            CheckForIllegalCrossThreadCalls = false;
        }

        private void SysBaseControl_Load(object sender, EventArgs e)
        {
            cbAutoStart.Checked = InitialSettings.Instance.AutoStart;

            // The order matters because each assignment runs the coupling handlers. With
            // IsAutoLogin true and IsRememberPassword false, the first line also checks
            // cbRemPassword. The second line then unchecks it, which unchecks cbAutoLogin, so both
            // end up cleared.
            cbAutoLogin.Checked = loginSetting.IsAutoLogin;
            cbRemPassword.Checked = loginSetting.IsRememberPassword;
            // Both radio buttons sit in panel3, so they form one group and checking one clears the
            // other.
            this.rbOpen.Checked = userBaseSetting.SoundOpen;
            this.rbClose.Checked = !this.rbOpen.Checked;

            // The same item array fills both modifier boxes, so their indexes line up with
            // GetSelectedIndex.
            ListItem[] HotKeyTypes = new ListItem[]{ new ListItem(HotKeyType.HotKey.Alt,EnumExtension.GetDescription(HotKeyType.HotKey.Alt)),
                                                new ListItem(HotKeyType.HotKey.Ctrl,EnumExtension.GetDescription(HotKeyType.HotKey.Ctrl)),
                                                new ListItem(HotKeyType.HotKey.CtrlAlt,EnumExtension.GetDescription(HotKeyType.HotKey.CtrlAlt))};

            // Clear drops the designer's plain strings, so every item becomes a ListItem.
            // GetSelectedIndex and Excute cast items to ListItem.
            cbCaptureScreenA.Items.Clear();
            cbCaptureScreenA.Items.AddRange(HotKeyTypes);
            cbGetMsgA.Items.Clear();
            cbGetMsgA.Items.AddRange(HotKeyTypes);
            // These calls must come after the AddRange calls, because GetSelectedIndex needs the
            // ListItem entries to be in place.
            LoadCaptureScreen(userBaseSetting.CaptureScreen);
            LoadGetMessage(userBaseSetting.GetMessage);

            ListItem[] hkts = new ListItem[] { new ListItem(HotKeyType.SendHotKey.CtrlEnter, EnumExtension.GetDescription(HotKeyType.SendHotKey.CtrlEnter)), 
                                               new ListItem(HotKeyType.SendHotKey.Enter, EnumExtension.GetDescription(HotKeyType.SendHotKey.Enter)) };
            cbSendMsg.Items.Clear();
            cbSendMsg.Items.AddRange(hkts);
            // The index comes from the enum's number. The hkts order (Ctl, then Alt) must match
            // the SendHotKey numbering.
            cbSendMsg.SelectedIndex = (int)userBaseSetting.SendMessage;

            cbStatusSwitch.Checked = userBaseSetting.StatusSwitch;
            // NumericUpDown throws when Value falls outside Minimum 1 and Maximum 60, so a stored
            // StatusTime must lie in that range.
            this.nudStatusTime.Value = Convert.ToDecimal(userBaseSetting.StatusTime);


            // 设置语言
            ListItem[] languageType = new ListItem[] { new ListItem(LanguageType.SimpleChinese, EnumExtension.GetDescription(LanguageType.SimpleChinese)), 
                                                        new ListItem(LanguageType.ComplexChinese, EnumExtension.GetDescription(LanguageType.ComplexChinese)),
                                                        new ListItem(LanguageType.English, EnumExtension.GetDescription(LanguageType.English)), };
            // This removes the designer strings and their preset Text before the ListItem entries
            // are added.
            cobLanguage.Items.Clear();
            cobLanguage.Items.AddRange(languageType);
            // The match compares enum ToString results, so the stored LanguageType's name must
            // equal one item's Value name.
            cobLanguage.SelectedIndex = GetSelectedIndex(cobLanguage,InitialSettings.Instance.LanguageType);

            // This must stay the last step of Load. Any control set after it would mark the page
            // as changed.
            load = false;
        }
        /// <summary>
        /// Stays true until SysBaseControl_Load ends, so the values it assigns to controls do not
        /// count as user edits. Each change handler sets IsChanged only when this is false.
        /// </summary>
        bool load = true;


        /// <summary>
        /// This one handler serves cbAutoStart, both sound radios, the hotkey and send boxes, and
        /// nudStatusTime's ValueChanged.
        /// </summary>
        private void CheckedChange(object sender, EventArgs e)
        {
            if (!load)
                IsChanged = true;
        }

        /// <summary>
        /// The method returns true on success. On false it fills errorMsg and leaves IsChanged
        /// true.
        /// </summary>
        public override bool Excute(ref string errorMsg)
        {
            // With no edits, nothing is written and the page reports success.
            if (!IsChanged)
                return true;
            // Because the registry step runs first, its failure returns before any other setting
            // is written.
            try
            {
                
                // The registry is touched only when the checkbox differs from the stored flag.
                if (InitialSettings.Instance.AutoStart != cbAutoStart.Checked)
                {
                    // It passes the new checkbox state, so the Run value is written when checked
                    // and removed when unchecked.
                    bool bl = IfRegistAutoStart(cbAutoStart.Checked);
                    if (bl)
                    {
                        InitialSettings.Instance.AutoStart = cbAutoStart.Checked;
                    }
                    else
                    {
                        // On failure the box is unchecked and IsChanged stays true, so the next
                        // Excute runs again. The settings after this point are not written.
                        cbAutoStart.Checked = false;
                        errorMsg = "设置开机自动启动失败!";
                        IsChanged = true;
                        return false;
                    }                
                }

                // The login flags go to the per-user object built in the constructor.
                loginSetting.IsAutoLogin = cbAutoLogin.Checked;
                loginSetting.IsRememberPassword = cbRemPassword.Checked;
                userBaseSetting.SoundOpen = rbOpen.Checked;

                // The modifier is stored as the HotKey enum's number, which LoadCaptureScreen
                // turns back into the enum. If this box has no selection, the ListItem cast gives
                // null and reading Value throws, so the catch returns false.
                int CaptureScreenA = (int)(cbCaptureScreenA.SelectedItem as ListItem).Value;
                // Convert.ToChar on a one-letter item gives that letter, and ToInt32 gives its
                // character code. Picking "Q" stores 81, so the saved value is "<modifier>,81".
                int CaptureScreenB = Convert.ToInt32(Convert.ToChar(cbCaptureScreenB.SelectedItem));
                userBaseSetting.CaptureScreen = string.Format("{0},{1}", CaptureScreenA, CaptureScreenB);

                int GetMsgA = (int)(cbGetMsgA.SelectedItem as ListItem).Value;
                int GetMsgB = Convert.ToInt32(Convert.ToChar(cbGetMsgB.SelectedItem));
                userBaseSetting.GetMessage = string.Format("{0},{1}", GetMsgA, GetMsgB);

                // Value holds the SendHotKey enum itself, so a direct cast back is enough.
                userBaseSetting.SendMessage = (HotKeyType.SendHotKey)(cbSendMsg.SelectedItem as ListItem).Value;

                userBaseSetting.StatusSwitch = cbStatusSwitch.Checked;
                // The control's range of 1–60 keeps this conversion in int range.
                userBaseSetting.StatusTime = Convert.ToInt32(nudStatusTime.Value);

                // 判断语言是否修改了
                LanguageType newLanguageType = (LanguageType)(cobLanguage.SelectedItem as ListItem).Value;
                
                // A new language is stored here but takes full effect only after a restart, so a
                // warning is shown instead.
                if (!InitialSettings.Instance.LanguageType.Equals(newLanguageType))
                {
                    // The language is written to the process-wide InitialSettings instance rather
                    // than to userBaseSetting.
                    InitialSettings.Instance.LanguageType = newLanguageType;
                    // The warning text comes from the resource file, and nothing in this class
                    // clears it again.
                    lbWarning.Text = Resources.MSG189;
                    
                }

                // Cleared only after every value is written. A later Excute then returns early
                // until the user edits again.
                IsChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while saving keeps IsChanged true and passes the exception message
                // back to the caller.
                errorMsg = ex.Message;
                IsChanged = true;
                return false;
            }
        }

        /// <summary>
        /// This handler runs during Load as well, so enabling follows the stored StatusSwitch
        /// whenever that assignment changes the box.
        /// </summary>
        private void cbStatusSwitch_CheckedChanged(object sender, EventArgs e)
        {
            // The idle time can only be edited while auto away is on.
            nudStatusTime.Enabled = cbStatusSwitch.Checked;
            if (!load)
                IsChanged = true;
        }

        /// <summary>
        /// Auto login requires a remembered password. Checking it also checks cbRemPassword. That
        /// handler only acts on unchecking, so the two handlers do not loop.
        /// </summary>
        private void cbAutoLogin_CheckedChanged(object sender, EventArgs e)
        {
            if (cbAutoLogin.Checked)
            {
                cbRemPassword.Checked = true;
            }
            if (!load)
                IsChanged = true;
        }

        private void cbRemPassword_CheckedChanged(object sender, EventArgs e)
        {
            // Forgetting the password turns auto login off, which keeps the same rule from the
            // other side.
            if (!cbRemPassword.Checked)
            {
                cbAutoLogin.Checked = false;
            }
            if (!load)
                IsChanged = true;
        }

        /// <summary>
        /// Matches by the ToString of the item's Value against the given value. It returns -1 when
        /// nothing matches, and assigning -1 clears the selection.
        /// </summary>
        private int GetSelectedIndex(ComboBox cb,object value)
        {
            int result =-1;
            for (int i = 0; i < cb.Items.Count; i++)
            {
                // Each item must be a ListItem, because a plain string would make the cast null
                // and the Value read would throw. For example, passing LanguageType.English
                // compares "English" with each item's Value name and returns 2.
                if ((cb.Items[i] as ListItem).Value.ToString() == value.ToString())
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Typing into the box counts as an edit even before the value is committed and
        /// ValueChanged fires.
        /// </summary>
        private void nudStatusTime_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!load)
                IsChanged = true;
        }

        private void LoadCaptureScreen(string capturescreen)
        {
            // The stored format is "<modifier int>,<character code>", as written by Excute. The
            // text must contain a comma, or items[1] throws. A code with no matching letter gives
            // IndexOf -1, which leaves the box with nothing selected.
            string[] items = capturescreen.Split(new char[] { ',' });
            // The cast to HotKey makes ToString return the enum's name, which is what
            // GetSelectedIndex compares.
            cbCaptureScreenA.SelectedIndex = GetSelectedIndex(cbCaptureScreenA,(HotKeyType.HotKey)Convert.ToInt32(items[0]));
            // For example, "1,81" gives items[1] = "81". That converts to 81 and then to 'Q', so
            // IndexOf("Q") below selects index 16.
            char ch = Convert.ToChar(Convert.ToInt32(items[1]));
            // IndexOf compares the string with the designer's letter strings using Equals.
            cbCaptureScreenB.SelectedIndex = cbCaptureScreenB.Items.IndexOf(ch.ToString());
        }

        /// <summary>
        /// It parses the GetMessage text in the same "&lt;modifier&gt;,&lt;char code&gt;" format as
        /// LoadCaptureScreen, with the same need for a comma.
        /// </summary>
        private void LoadGetMessage(string getmessage)
        {
            string[] items = getmessage.Split(new char[] { ',' });
            cbGetMsgA.SelectedIndex = GetSelectedIndex(cbGetMsgA, (HotKeyType.HotKey)Convert.ToInt32(items[0]));
            char ch = Convert.ToChar(Convert.ToInt32(items[1]));
            cbGetMsgB.SelectedIndex = cbGetMsgB.Items.IndexOf(ch.ToString());
        }

        /// <summary>
        /// 设置开机启动
        /// </summary>
        private bool IfRegistAutoStart(bool ifRegist)
        {
            // The result stays true unless an exception is caught. An absent Run key also leaves
            // it true.
            bool result = true;
            try
            {
                /////用于获取、设置或移除 Windows 注册表项和值
                Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
                // Opens the machine-wide Run key for writing. If the key is missing, nothing is
                // written and the method still returns true. Any exception returns false.
                Microsoft.Win32.RegistryKey software = rk.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                if (software != null)
                {
                    // The current value is read before branching, because only the removal path
                    // needs to know whether it exists.
                    object obj = software.GetValue(ApplicationInfo.ProductName);
                    if (ifRegist)
                    {
                        // The path is quoted so that an install path with spaces still launches.
                        software.SetValue(ApplicationInfo.ProductName, string.Format("\"{0}\"", Application.ExecutablePath));
                    }
                    else
                    {
                        // A value is deleted only when it exists.
                        if (obj != null)
                        {
                            // DeleteValue throws when the name is absent, and the null check above
                            // avoids that.
                            software.DeleteValue(ApplicationInfo.ProductName);
                        }
                    }
                    // The key is closed once the write or delete has succeeded.
                    software.Close();
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// InitializeComponent attaches this handler to cobLanguage's SelectedIndexChanged.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!load)
                IsChanged = true;
        }

        /// <summary>
        /// components is never assigned in this class, so the check is false and only base.Dispose
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method creates and positions every control and wires the events. Most change events
        /// go to CheckedChange, the login and auto-away checkboxes get their own handlers,
        /// nudStatusTime gets KeyPress, and Load goes to SysBaseControl_Load. Each SetChildIndex
        /// call moves a control to the front, so lbWarning, set last, ends up at index 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbAutoStart = new System.Windows.Forms.CheckBox();
            this.rbClose = new System.Windows.Forms.RadioButton();
            this.rbOpen = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cbRemPassword = new System.Windows.Forms.CheckBox();
            this.cbAutoLogin = new System.Windows.Forms.CheckBox();
            this.cbGetMsgB = new System.Windows.Forms.ComboBox();
            this.cbCaptureScreenB = new System.Windows.Forms.ComboBox();
            this.cbSendMsg = new System.Windows.Forms.ComboBox();
            this.cbGetMsgA = new System.Windows.Forms.ComboBox();
            this.cbCaptureScreenA = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nudStatusTime = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.cbStatusSwitch = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cobLanguage = new System.Windows.Forms.ComboBox();
            this.lbWarning = new System.Windows.Forms.Label();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStatusTime)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "启动";
            // 
            // cbAutoStart
            // 
            this.cbAutoStart.AutoSize = true;
            this.cbAutoStart.Location = new System.Drawing.Point(83, 52);
            this.cbAutoStart.Name = "cbAutoStart";
            this.cbAutoStart.Size = new System.Drawing.Size(132, 16);
            this.cbAutoStart.TabIndex = 5;
            this.cbAutoStart.Text = "开机时自动启动程序";
            this.cbAutoStart.UseVisualStyleBackColor = true;
            this.cbAutoStart.CheckedChanged += new System.EventHandler(this.CheckedChange);
            // 
            // rbClose
            // 
            this.rbClose.AutoSize = true;
            this.rbClose.Location = new System.Drawing.Point(138, 5);
            this.rbClose.Name = "rbClose";
            this.rbClose.Size = new System.Drawing.Size(47, 16);
            this.rbClose.TabIndex = 25;
            this.rbClose.Text = "关闭";
            this.rbClose.UseVisualStyleBackColor = true;
            this.rbClose.CheckedChanged += new System.EventHandler(this.CheckedChange);
            // 
            // rbOpen
            // 
            this.rbOpen.AutoSize = true;
            this.rbOpen.Checked = true;
            this.rbOpen.Location = new System.Drawing.Point(12, 3);
            this.rbOpen.Name = "rbOpen";
            this.rbOpen.Size = new System.Drawing.Size(47, 16);
            this.rbOpen.TabIndex = 24;
            this.rbOpen.TabStop = true;
            this.rbOpen.Text = "开启";
            this.rbOpen.UseVisualStyleBackColor = true;
            this.rbOpen.CheckedChanged += new System.EventHandler(this.CheckedChange);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(26, 114);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 26;
            this.label7.Text = "声音";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbOpen);
            this.panel3.Controls.Add(this.rbClose);
            this.panel3.Location = new System.Drawing.Point(71, 108);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(249, 24);
            this.panel3.TabIndex = 29;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 30;
            this.label2.Text = "密码";
            // 
            // cbRemPassword
            // 
            this.cbRemPassword.AutoSize = true;
            this.cbRemPassword.Location = new System.Drawing.Point(83, 82);
            this.cbRemPassword.Name = "cbRemPassword";
            this.cbRemPassword.Size = new System.Drawing.Size(72, 16);
            this.cbRemPassword.TabIndex = 31;
            this.cbRemPassword.Text = "记住密码";
            this.cbRemPassword.UseVisualStyleBackColor = true;
            this.cbRemPassword.CheckedChanged += new System.EventHandler(this.cbRemPassword_CheckedChanged);
            // 
            // cbAutoLogin
            // 
            this.cbAutoLogin.AutoSize = true;
            this.cbAutoLogin.Location = new System.Drawing.Point(209, 82);
            this.cbAutoLogin.Name = "cbAutoLogin";
            this.cbAutoLogin.Size = new System.Drawing.Size(72, 16);
            this.cbAutoLogin.TabIndex = 32;
            this.cbAutoLogin.Text = "自动登录";
            this.cbAutoLogin.UseVisualStyleBackColor = true;
            this.cbAutoLogin.CheckedChanged += new System.EventHandler(this.cbAutoLogin_CheckedChanged);
            // 
            // cbGetMsgB
            // 
            this.cbGetMsgB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGetMsgB.FormattingEnabled = true;
            this.cbGetMsgB.Items.AddRange(new object[] {
            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M",
            "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"});
            this.cbGetMsgB.Location = new System.Drawing.Point(270, 176);
            this.cbGetMsgB.Name = "cbGetMsgB";
            this.cbGetMsgB.Size = new System.Drawing.Size(39, 20);
            this.cbGetMsgB.TabIndex = 41;
            this.cbGetMsgB.SelectedIndexChanged += new System.EventHandler(this.CheckedChange);
            // 
            // cbCaptureScreenB
            // 
            this.cbCaptureScreenB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCaptureScreenB.FormattingEnabled = true;
            this.cbCaptureScreenB.Items.AddRange(new object[] {
            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M",
            "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"});
            this.cbCaptureScreenB.Location = new System.Drawing.Point(270, 145);
            this.cbCaptureScreenB.Name = "cbCaptureScreenB";
            this.cbCaptureScreenB.Size = new System.Drawing.Size(39, 20);
            this.cbCaptureScreenB.TabIndex = 40;
            this.cbCaptureScreenB.SelectedIndexChanged += new System.EventHandler(this.CheckedChange);
            // 
            // cbSendMsg
            // 
            this.cbSendMsg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSendMsg.FormattingEnabled = true;
            this.cbSendMsg.Items.AddRange(new object[] {
            "Ctrl+Enter键发送",
            "Enter键发送"});
            this.cbSendMsg.Location = new System.Drawing.Point(186, 207);
            this.cbSendMsg.Name = "cbSendMsg";
            this.cbSendMsg.Size = new System.Drawing.Size(123, 20);
            this.cbSendMsg.TabIndex = 39;
            this.cbSendMsg.SelectedIndexChanged += new System.EventHandler(this.CheckedChange);
            // 
            // cbGetMsgA
            // 
            this.cbGetMsgA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbGetMsgA.FormattingEnabled = true;
            this.cbGetMsgA.Items.AddRange(new object[] {
            "Alt+",
            "Ctrl+",
            "Ctrl+Alt+"});
            this.cbGetMsgA.Location = new System.Drawing.Point(186, 176);
            this.cbGetMsgA.Name = "cbGetMsgA";
            this.cbGetMsgA.Size = new System.Drawing.Size(78, 20);
            this.cbGetMsgA.TabIndex = 38;
            this.cbGetMsgA.SelectedIndexChanged += new System.EventHandler(this.CheckedChange);
            // 
            // cbCaptureScreenA
            // 
            this.cbCaptureScreenA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCaptureScreenA.FormattingEnabled = true;
            this.cbCaptureScreenA.Items.AddRange(new object[] {
            "Alt+",
            "Ctrl+",
            "Ctrl+Alt+"});
            this.cbCaptureScreenA.Location = new System.Drawing.Point(186, 145);
            this.cbCaptureScreenA.Name = "cbCaptureScreenA";
            this.cbCaptureScreenA.Size = new System.Drawing.Size(78, 20);
            this.cbCaptureScreenA.TabIndex = 37;
            this.cbCaptureScreenA.SelectedIndexChanged += new System.EventHandler(this.CheckedChange);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(81, 210);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 36;
            this.label6.Text = "发送消息";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(81, 179);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 35;
            this.label4.Text = "提取消息";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(81, 148);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 34;
            this.label3.Text = "捕捉屏幕";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(26, 149);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 33;
            this.label5.Text = "热键";
            // 
            // nudStatusTime
            // 
            this.nudStatusTime.Location = new System.Drawing.Point(141, 247);
            this.nudStatusTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudStatusTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStatusTime.Name = "nudStatusTime";
            this.nudStatusTime.Size = new System.Drawing.Size(37, 21);
            this.nudStatusTime.TabIndex = 45;
            this.nudStatusTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudStatusTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudStatusTime.ValueChanged += new System.EventHandler(this.CheckedChange);
            this.nudStatusTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudStatusTime_KeyPress);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(180, 251);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(203, 12);
            this.label8.TabIndex = 44;
            this.label8.Text = "分钟时,将状态自动转换为离开状态。";
            // 
            // cbStatusSwitch
            // 
            this.cbStatusSwitch.AutoSize = true;
            this.cbStatusSwitch.Location = new System.Drawing.Point(27, 249);
            this.cbStatusSwitch.Name = "cbStatusSwitch";
            this.cbStatusSwitch.Size = new System.Drawing.Size(108, 16);
            this.cbStatusSwitch.TabIndex = 42;
            this.cbStatusSwitch.Text = "鼠标键盘无动作";
            this.cbStatusSwitch.UseVisualStyleBackColor = true;
            this.cbStatusSwitch.CheckedChanged += new System.EventHandler(this.cbStatusSwitch_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(25, 280);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(29, 12);
            this.label9.TabIndex = 46;
            this.label9.Text = "语言";
            // 
            // cobLanguage
            // 
            this.cobLanguage.FormattingEnabled = true;
            this.cobLanguage.Items.AddRange(new object[] {
            "中文(简体)",
            "中文(繁体)",
            "英语(美国)"});
            this.cobLanguage.Location = new System.Drawing.Point(83, 277);
            this.cobLanguage.Name = "cobLanguage";
            this.cobLanguage.Size = new System.Drawing.Size(121, 20);
            this.cobLanguage.TabIndex = 47;
            this.cobLanguage.Text = "中文(简体)";
            this.cobLanguage.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // lbWarning
            // 
            this.lbWarning.AutoSize = true;
            this.lbWarning.ForeColor = System.Drawing.Color.Red;
            this.lbWarning.Location = new System.Drawing.Point(25, 311);
            this.lbWarning.Name = "lbWarning";
            this.lbWarning.Size = new System.Drawing.Size(245, 12);
            this.lbWarning.TabIndex = 48;
            this.lbWarning.Text = "语言修改后必须重新启动程序才能全部生效。";
            // 
            // SysSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lbWarning);
            this.Controls.Add(this.cobLanguage);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.nudStatusTime);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbStatusSwitch);
            this.Controls.Add(this.cbGetMsgB);
            this.Controls.Add(this.cbCaptureScreenB);
            this.Controls.Add(this.cbSendMsg);
            this.Controls.Add(this.cbGetMsgA);
            this.Controls.Add(this.cbCaptureScreenA);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbAutoLogin);
            this.Controls.Add(this.cbRemPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.cbAutoStart);
            this.Controls.Add(this.label1);
            this.Name = "SysSettingControl";
            this.Load += new System.EventHandler(this.SysBaseControl_Load);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbAutoStart, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cbRemPassword, 0);
            this.Controls.SetChildIndex(this.cbAutoLogin, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.cbCaptureScreenA, 0);
            this.Controls.SetChildIndex(this.cbGetMsgA, 0);
            this.Controls.SetChildIndex(this.cbSendMsg, 0);
            this.Controls.SetChildIndex(this.cbCaptureScreenB, 0);
            this.Controls.SetChildIndex(this.cbGetMsgB, 0);
            this.Controls.SetChildIndex(this.cbStatusSwitch, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.nudStatusTime, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.cobLanguage, 0);
            this.Controls.SetChildIndex(this.lbWarning, 0);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStatusTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
