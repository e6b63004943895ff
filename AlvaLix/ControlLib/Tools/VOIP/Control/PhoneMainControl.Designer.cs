namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    partial class PhoneMainControl
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            if (toolTip1 != null)
            {
                toolTip1.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoneMainControl));
            this.autoCompleteComboBox1 = new AlvaLix.Main.Search.AutoCompleteComboBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.autoCompleteComboBox2 = new AlvaLix.Main.Search.AutoCompleteComboBox();
            this.btn_transferStation = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_selecrtMan = new AlvaLix.WinFormControl.ButtonExt();
            this.phoneKeyBoardControl1 = new PhoneKeyBoardControl();
            this.btn_setting = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_callLog = new AlvaLix.WinFormControl.ButtonExt();
            this.panel6 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_dial = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_hangup = new AlvaLix.WinFormControl.ButtonExt();
            this.btn_cancel = new AlvaLix.WinFormControl.ButtonExt();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txt_dtmf = new System.Windows.Forms.TextBox();
            this.lb_time = new System.Windows.Forms.Label();
            this.lb_date = new System.Windows.Forms.Label();
            this.lb_regStr = new System.Windows.Forms.Label();
            this.p_dateTime = new System.Windows.Forms.Panel();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.p_dateTime.SuspendLayout();
            this.SuspendLayout();
            // 
            // autoCompleteComboBox1
            // 
            this.autoCompleteComboBox1.BackColor = System.Drawing.SystemColors.Control;
            this.autoCompleteComboBox1.ExternalInputText = "搜索联系人...";
            this.autoCompleteComboBox1.Location = new System.Drawing.Point(31, 2);
            this.autoCompleteComboBox1.Name = "autoCompleteComboBox1";
            this.autoCompleteComboBox1.PromptMessage = "搜索联系人...";
            this.autoCompleteComboBox1.ShowCard = true;
            this.autoCompleteComboBox1.ShowWebSearch = true;
            this.autoCompleteComboBox1.Size = new System.Drawing.Size(176, 27);
            this.autoCompleteComboBox1.TabIndex = 3;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Controls.Add(this.autoCompleteComboBox2);
            this.panel5.Controls.Add(this.txt_dtmf);
            this.panel5.Controls.Add(this.btn_transferStation);
            this.panel5.Controls.Add(this.btn_selecrtMan);
            this.panel5.Controls.Add(this.phoneKeyBoardControl1);
            this.panel5.Controls.Add(this.btn_setting);
            this.panel5.Controls.Add(this.btn_callLog);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Location = new System.Drawing.Point(0, 1);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(238, 358);
            this.panel5.TabIndex = 42;
            this.panel5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel5_MouseDown);
            // 
            // autoCompleteComboBox2
            // 
            this.autoCompleteComboBox2.BackColor = System.Drawing.Color.Transparent;
            this.autoCompleteComboBox2.ExternalInputText = "搜索联系人...";
            this.autoCompleteComboBox2.Location = new System.Drawing.Point(30, 54);
            this.autoCompleteComboBox2.Name = "autoCompleteComboBox2";
            this.autoCompleteComboBox2.PromptMessage = "搜索联系人...";
            this.autoCompleteComboBox2.ShowCard = true;
            this.autoCompleteComboBox2.ShowWebSearch = false;
            this.autoCompleteComboBox2.Size = new System.Drawing.Size(176, 28);
            this.autoCompleteComboBox2.TabIndex = 61;
            // 
            // btn_transferStation
            // 
            this.btn_transferStation.BackColor = System.Drawing.Color.Transparent;
            this.btn_transferStation.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.addContact;
            this.btn_transferStation.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_transferStation.Location = new System.Drawing.Point(211, 60);
            this.btn_transferStation.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.addContact_mouseOn;
            this.btn_transferStation.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.addContact;
            this.btn_transferStation.Name = "btn_transferStation";
            this.btn_transferStation.Size = new System.Drawing.Size(20, 17);
            this.btn_transferStation.TabIndex = 60;
            this.btn_transferStation.TabStop = false;
            this.btn_transferStation.TextLocation = new System.Drawing.Point(-10, 0);
            this.btn_transferStation.Texts = "label1";
            this.btn_transferStation.TextVisible = false;
            this.btn_transferStation.ButtonClick += new System.EventHandler(this.btn_transferStation_ButtonClick);
            // 
            // btn_selecrtMan
            // 
            this.btn_selecrtMan.BackColor = System.Drawing.Color.Transparent;
            this.btn_selecrtMan.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.SIP_man;
            this.btn_selecrtMan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_selecrtMan.Location = new System.Drawing.Point(6, 60);
            this.btn_selecrtMan.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.SIP_man_mouseOn;
            this.btn_selecrtMan.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.SIP_man;
            this.btn_selecrtMan.Name = "btn_selecrtMan";
            this.btn_selecrtMan.Size = new System.Drawing.Size(20, 17);
            this.btn_selecrtMan.TabIndex = 59;
            this.btn_selecrtMan.TabStop = false;
            this.btn_selecrtMan.TextLocation = new System.Drawing.Point(-10, 0);
            this.btn_selecrtMan.Texts = "label1";
            this.btn_selecrtMan.TextVisible = false;
            this.btn_selecrtMan.Click += new System.EventHandler(this.btn_selecrtMan_Click);
            // 
            // phoneKeyBoardControl1
            // 
            this.phoneKeyBoardControl1.BackColor = System.Drawing.Color.Transparent;
            this.phoneKeyBoardControl1.Location = new System.Drawing.Point(0, 136);
            this.phoneKeyBoardControl1.Name = "phoneKeyBoardControl1";
            this.phoneKeyBoardControl1.Size = new System.Drawing.Size(239, 188);
            this.phoneKeyBoardControl1.TabIndex = 58;
            // 
            // btn_setting
            // 
            this.btn_setting.BackColor = System.Drawing.Color.Transparent;
            this.btn_setting.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.SIP_set;
            this.btn_setting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_setting.Location = new System.Drawing.Point(169, 326);
            this.btn_setting.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.SIP_set_mouseOn;
            this.btn_setting.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.SIP_set;
            this.btn_setting.Name = "btn_setting";
            this.btn_setting.Size = new System.Drawing.Size(26, 26);
            this.btn_setting.TabIndex = 57;
            this.btn_setting.TabStop = false;
            this.btn_setting.TextLocation = new System.Drawing.Point(-7, 0);
            this.btn_setting.Texts = "label1";
            this.btn_setting.TextVisible = false;
            this.btn_setting.Click += new System.EventHandler(this.btn_setting_Click);
            // 
            // btn_callLog
            // 
            this.btn_callLog.BackColor = System.Drawing.Color.Transparent;
            this.btn_callLog.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.@record;
            this.btn_callLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_callLog.Location = new System.Drawing.Point(203, 326);
            this.btn_callLog.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.record_mouseOn;
            this.btn_callLog.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.@record;
            this.btn_callLog.Name = "btn_callLog";
            this.btn_callLog.Size = new System.Drawing.Size(26, 26);
            this.btn_callLog.TabIndex = 56;
            this.btn_callLog.TabStop = false;
            this.btn_callLog.TextLocation = new System.Drawing.Point(-7, 0);
            this.btn_callLog.Texts = "label1";
            this.btn_callLog.TextVisible = false;
            this.btn_callLog.ButtonClick += new System.EventHandler(this.btn_callLog_ButtonClick);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.label6);
            this.panel6.Controls.Add(this.label7);
            this.panel6.Controls.Add(this.btn_dial);
            this.panel6.Controls.Add(this.btn_hangup);
            this.panel6.Controls.Add(this.btn_cancel);
            this.panel6.Location = new System.Drawing.Point(0, 83);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(238, 58);
            this.panel6.TabIndex = 55;
            // 
            // label6
            // 
            this.label6.Dock = System.Windows.Forms.DockStyle.Top;
            this.label6.Image = global::AlvaLix.Resource.Properties.Resources.SIP_line;
            this.label6.Location = new System.Drawing.Point(0, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(238, 8);
            this.label6.TabIndex = 44;
            // 
            // label7
            // 
            this.label7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label7.Image = global::AlvaLix.Resource.Properties.Resources.SIP_line;
            this.label7.Location = new System.Drawing.Point(0, 50);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(238, 8);
            this.label7.TabIndex = 43;
            // 
            // btn_dial
            // 
            this.btn_dial.BackColor = System.Drawing.Color.Transparent;
            this.btn_dial.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.SIP_call;
            this.btn_dial.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_dial.Location = new System.Drawing.Point(3, 7);
            this.btn_dial.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.SIP_call_mouseOn;
            this.btn_dial.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.SIP_call;
            this.btn_dial.Name = "btn_dial";
            this.btn_dial.Size = new System.Drawing.Size(90, 38);
            this.btn_dial.TabIndex = 2;
            this.btn_dial.TabStop = false;
            this.btn_dial.TextLocation = new System.Drawing.Point(24, 0);
            this.btn_dial.Texts = "label1";
            this.btn_dial.TextVisible = false;
            this.btn_dial.Click += new System.EventHandler(this.btn_dial_Click);
            // 
            // btn_hangup
            // 
            this.btn_hangup.BackColor = System.Drawing.Color.Transparent;
            this.btn_hangup.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.SIP_hold;
            this.btn_hangup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_hangup.Location = new System.Drawing.Point(144, 7);
            this.btn_hangup.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.SIP_hold_mouseOn;
            this.btn_hangup.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.SIP_hold;
            this.btn_hangup.Name = "btn_hangup";
            this.btn_hangup.Size = new System.Drawing.Size(90, 38);
            this.btn_hangup.TabIndex = 41;
            this.btn_hangup.TabStop = false;
            this.btn_hangup.TextLocation = new System.Drawing.Point(24, 0);
            this.btn_hangup.Texts = "label1";
            this.btn_hangup.TextVisible = false;
            this.btn_hangup.Click += new System.EventHandler(this.btn_hangup_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.BackColor = System.Drawing.Color.Transparent;
            this.btn_cancel.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.SIP_clear;
            this.btn_cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_cancel.Location = new System.Drawing.Point(96, 7);
            this.btn_cancel.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.SIP_clear_mouseOn;
            this.btn_cancel.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.SIP_clear;
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(46, 38);
            this.btn_cancel.TabIndex = 42;
            this.btn_cancel.TabStop = false;
            this.btn_cancel.TextLocation = new System.Drawing.Point(2, 0);
            this.btn_cancel.Texts = "label1";
            this.btn_cancel.TextVisible = false;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // txt_dtmf
            // 
            this.txt_dtmf.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt_dtmf.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_dtmf.Location = new System.Drawing.Point(0, 0);
            this.txt_dtmf.Multiline = true;
            this.txt_dtmf.Name = "txt_dtmf";
            this.txt_dtmf.Size = new System.Drawing.Size(238, 53);
            this.txt_dtmf.TabIndex = 62;
            this.txt_dtmf.Visible = false;
            this.txt_dtmf.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_dtmf_KeyDown);
            this.txt_dtmf.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_dtmf_KeyPress);
            this.txt_dtmf.Leave += new System.EventHandler(this.txt_dtmf_Leave);
            // 
            // lb_time
            // 
            this.lb_time.AutoSize = true;
            this.lb_time.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_time.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(95)))), ((int)(((byte)(123)))));
            this.lb_time.Location = new System.Drawing.Point(87, 7);
            this.lb_time.Name = "lb_time";
            this.lb_time.Size = new System.Drawing.Size(61, 22);
            this.lb_time.TabIndex = 0;
            this.lb_time.Text = "15:13";
            this.lb_time.Visible = false;
            this.lb_time.Click += new System.EventHandler(this.p_dateTime_Click);
            // 
            // lb_date
            // 
            this.lb_date.AutoSize = true;
            this.lb_date.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lb_date.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(95)))), ((int)(((byte)(123)))));
            this.lb_date.Location = new System.Drawing.Point(73, 34);
            this.lb_date.Name = "lb_date";
            this.lb_date.Size = new System.Drawing.Size(100, 12);
            this.lb_date.TabIndex = 1;
            this.lb_date.Text = "2011年12月13日";
            this.lb_date.Click += new System.EventHandler(this.p_dateTime_Click);
            // 
            // lb_regStr
            // 
            this.lb_regStr.AutoSize = true;
            this.lb_regStr.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lb_regStr.ForeColor = System.Drawing.Color.Red;
            this.lb_regStr.Location = new System.Drawing.Point(3, 7);
            this.lb_regStr.Name = "lb_regStr";
            this.lb_regStr.Size = new System.Drawing.Size(0, 22);
            this.lb_regStr.TabIndex = 2;
            // 
            // p_dateTime
            // 
            this.p_dateTime.BackColor = System.Drawing.Color.Transparent;
            this.p_dateTime.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.SIPTopBg;
            this.p_dateTime.Controls.Add(this.lb_regStr);
            this.p_dateTime.Controls.Add(this.lb_date);
            this.p_dateTime.Controls.Add(this.lb_time);
            this.p_dateTime.Location = new System.Drawing.Point(0, 0);
            this.p_dateTime.Name = "p_dateTime";
            this.p_dateTime.Size = new System.Drawing.Size(238, 53);
            this.p_dateTime.TabIndex = 43;
            this.p_dateTime.Click += new System.EventHandler(this.p_dateTime_Click);
            // 
            // PhoneMainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.p_dateTime);
            this.Controls.Add(this.panel5);
            this.Name = "PhoneMainControl";
            this.Size = new System.Drawing.Size(239, 360);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.p_dateTime.ResumeLayout(false);
            this.p_dateTime.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private AlvaLix.Main.Search.AutoCompleteComboBox autoCompleteComboBox1;
        private System.Windows.Forms.Panel panel5;
        private AlvaLix.WinFormControl.ButtonExt btn_setting;
        private AlvaLix.WinFormControl.ButtonExt btn_callLog;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private AlvaLix.WinFormControl.ButtonExt btn_dial;
        private AlvaLix.WinFormControl.ButtonExt btn_hangup;
        private AlvaLix.WinFormControl.ButtonExt btn_cancel;
        private PhoneKeyBoardControl phoneKeyBoardControl1;
        private System.Windows.Forms.ToolTip toolTip1;
        private AlvaLix.Main.Search.AutoCompleteComboBox autoCompleteComboBox2;
        private AlvaLix.WinFormControl.ButtonExt btn_transferStation;
        private AlvaLix.WinFormControl.ButtonExt btn_selecrtMan;
        private System.Windows.Forms.TextBox txt_dtmf;
        private System.Windows.Forms.Label lb_time;
        private System.Windows.Forms.Label lb_date;
        private System.Windows.Forms.Label lb_regStr;
        private System.Windows.Forms.Panel p_dateTime;
    }
}
