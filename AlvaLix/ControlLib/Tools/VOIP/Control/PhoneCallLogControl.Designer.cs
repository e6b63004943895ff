namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    partial class PhoneCallLogControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoneCallLogControl));
            this.llb_moreCallLog = new System.Windows.Forms.LinkLabel();
            this.btn_notAnswerCallLog = new AlvaLix.WinFormControl.ButtonTab();
            this.btn_adllCallLog = new AlvaLix.WinFormControl.ButtonTab();
            this.pb_back = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsm_dial = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_sendSms = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsm_del = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_updateCallName = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_addToAddressBook = new System.Windows.Forms.ToolStripMenuItem();
            this.dgv_callLogs = new System.Windows.Forms.DataGridView();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pb_back)).BeginInit();
            this.panel1.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_callLogs)).BeginInit();
            this.SuspendLayout();
            // 
            // llb_moreCallLog
            // 
            this.llb_moreCallLog.AutoSize = true;
            this.llb_moreCallLog.Location = new System.Drawing.Point(3, 336);
            this.llb_moreCallLog.Name = "llb_moreCallLog";
            this.llb_moreCallLog.Size = new System.Drawing.Size(47, 12);
            this.llb_moreCallLog.TabIndex = 47;
            this.llb_moreCallLog.TabStop = true;
            this.llb_moreCallLog.Text = "更多...";
            this.llb_moreCallLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llb_moreCallLog_LinkClicked);
            // 
            // btn_notAnswerCallLog
            // 
            this.btn_notAnswerCallLog.BackColor = System.Drawing.Color.Transparent;
            this.btn_notAnswerCallLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_notAnswerCallLog.BackgroundImage")));
            this.btn_notAnswerCallLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_notAnswerCallLog.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.btn_notAnswerCallLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(84)))), ((int)(((byte)(120)))));
            this.btn_notAnswerCallLog.Location = new System.Drawing.Point(159, 6);
            this.btn_notAnswerCallLog.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_notAnswerCallLog.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_notAnswerCallLog.MouseEnterImg")));
            this.btn_notAnswerCallLog.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_notAnswerCallLog.MouseLeaveImg")));
            this.btn_notAnswerCallLog.Name = "btn_notAnswerCallLog";
            this.btn_notAnswerCallLog.Selected = false;
            this.btn_notAnswerCallLog.SelectImg = ((System.Drawing.Image)(resources.GetObject("btn_notAnswerCallLog.SelectImg")));
            this.btn_notAnswerCallLog.Size = new System.Drawing.Size(75, 29);
            this.btn_notAnswerCallLog.TabIndex = 0;
            this.btn_notAnswerCallLog.TabStop = false;
            this.btn_notAnswerCallLog.TextLocation = new System.Drawing.Point(4, 8);
            this.btn_notAnswerCallLog.Texts = "未接来电";
            this.btn_notAnswerCallLog.TextVisible = true;
            this.btn_notAnswerCallLog.ButtonClick += new System.EventHandler(this.btn_notAnswerCallLog_ButtonClick);
            // 
            // btn_adllCallLog
            // 
            this.btn_adllCallLog.BackColor = System.Drawing.Color.Transparent;
            this.btn_adllCallLog.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btn_adllCallLog.BackgroundImage")));
            this.btn_adllCallLog.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btn_adllCallLog.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold);
            this.btn_adllCallLog.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(84)))), ((int)(((byte)(120)))));
            this.btn_adllCallLog.Location = new System.Drawing.Point(79, 6);
            this.btn_adllCallLog.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.btn_adllCallLog.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btn_adllCallLog.MouseEnterImg")));
            this.btn_adllCallLog.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btn_adllCallLog.MouseLeaveImg")));
            this.btn_adllCallLog.Name = "btn_adllCallLog";
            this.btn_adllCallLog.Selected = false;
            this.btn_adllCallLog.SelectImg = ((System.Drawing.Image)(resources.GetObject("btn_adllCallLog.SelectImg")));
            this.btn_adllCallLog.Size = new System.Drawing.Size(75, 29);
            this.btn_adllCallLog.TabIndex = 0;
            this.btn_adllCallLog.TabStop = false;
            this.btn_adllCallLog.TextLocation = new System.Drawing.Point(4, 8);
            this.btn_adllCallLog.Texts = "全部通话";
            this.btn_adllCallLog.TextVisible = true;
            this.btn_adllCallLog.ButtonClick += new System.EventHandler(this.btn_adllCallLog_ButtonClick);
            // 
            // pb_back
            // 
            this.pb_back.BackColor = System.Drawing.Color.Transparent;
            this.pb_back.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pb_back.BackgroundImage")));
            this.pb_back.Location = new System.Drawing.Point(208, 330);
            this.pb_back.Name = "pb_back";
            this.pb_back.Size = new System.Drawing.Size(22, 22);
            this.pb_back.TabIndex = 48;
            this.pb_back.TabStop = false;
            this.pb_back.Click += new System.EventHandler(this.pbBack_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.btn_adllCallLog);
            this.panel1.Controls.Add(this.btn_notAnswerCallLog);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(238, 38);
            this.panel1.TabIndex = 49;
            // 
            // label5
            // 
            this.label5.Image = ((System.Drawing.Image)(resources.GetObject("label5.Image")));
            this.label5.Location = new System.Drawing.Point(0, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(238, 5);
            this.label5.TabIndex = 45;
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_dial,
            this.tsm_sendSms,
            this.toolStripSeparator3,
            this.tsm_del,
            this.tsm_updateCallName,
            this.tsm_addToAddressBook});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(153, 142);
            // 
            // tsm_dial
            // 
            this.tsm_dial.Name = "tsm_dial";
            this.tsm_dial.Size = new System.Drawing.Size(152, 22);
            this.tsm_dial.Text = "呼叫(&C)";
            this.tsm_dial.Click += new System.EventHandler(this.tsm_dial_Click);
            // 
            // tsm_sendSms
            // 
            this.tsm_sendSms.Name = "tsm_sendSms";
            this.tsm_sendSms.Size = new System.Drawing.Size(152, 22);
            this.tsm_sendSms.Text = "发送短信(&S)";
            this.tsm_sendSms.Click += new System.EventHandler(this.tsm_sendSms_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // tsm_del
            // 
            this.tsm_del.Name = "tsm_del";
            this.tsm_del.Size = new System.Drawing.Size(152, 22);
            this.tsm_del.Text = "删除记录(&D)";
            this.tsm_del.Click += new System.EventHandler(this.tsm_del_Click);
            // 
            // tsm_updateCallName
            // 
            this.tsm_updateCallName.Name = "tsm_updateCallName";
            this.tsm_updateCallName.Size = new System.Drawing.Size(152, 22);
            this.tsm_updateCallName.Text = "修改姓名(&U)";
            this.tsm_updateCallName.Click += new System.EventHandler(this.tsm_updateCallName_Click);
            // 
            // tsm_addToAddressBook
            // 
            this.tsm_addToAddressBook.Name = "tsm_addToAddressBook";
            this.tsm_addToAddressBook.Size = new System.Drawing.Size(152, 22);
            this.tsm_addToAddressBook.Text = "保存号码(&T)";
            this.tsm_addToAddressBook.Click += new System.EventHandler(this.tsm_addToAddressBook_Click);
            // 
            // dgv_callLogs
            // 
            this.dgv_callLogs.AllowUserToAddRows = false;
            this.dgv_callLogs.AllowUserToResizeRows = false;
            this.dgv_callLogs.BackgroundColor = System.Drawing.Color.White;
            this.dgv_callLogs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_callLogs.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_callLogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_callLogs.ColumnHeadersVisible = false;
            this.dgv_callLogs.Location = new System.Drawing.Point(3, 48);
            this.dgv_callLogs.Name = "dgv_callLogs";
            this.dgv_callLogs.ReadOnly = true;
            this.dgv_callLogs.RowHeadersVisible = false;
            this.dgv_callLogs.RowTemplate.Height = 23;
            this.dgv_callLogs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_callLogs.ShowEditingIcon = false;
            this.dgv_callLogs.ShowRowErrors = false;
            this.dgv_callLogs.Size = new System.Drawing.Size(232, 276);
            this.dgv_callLogs.TabIndex = 50;
            this.dgv_callLogs.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_callLogs_CellMouseDoubleClick);
            this.dgv_callLogs.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_callLogs_CellMouseDown);
            // 
            // PhoneCallLogControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.dgv_callLogs);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pb_back);
            this.Controls.Add(this.llb_moreCallLog);
            this.Controls.Add(this.label5);
            this.Name = "PhoneCallLogControl";
            this.Size = new System.Drawing.Size(238, 360);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PhoneCallLogControl_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pb_back)).EndInit();
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_callLogs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        #endregion
        
        private WinFormControl.ButtonTab btn_adllCallLog;
        private WinFormControl.ButtonTab btn_notAnswerCallLog;
        private System.Windows.Forms.LinkLabel llb_moreCallLog;
        private System.Windows.Forms.PictureBox pb_back;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsm_dial;
        private System.Windows.Forms.ToolStripMenuItem tsm_sendSms;
        private System.Windows.Forms.ToolStripMenuItem tsm_del;
        private System.Windows.Forms.ToolStripMenuItem tsm_addToAddressBook;
        private System.Windows.Forms.DataGridView dgv_callLogs;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem tsm_updateCallName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;



    }
}
