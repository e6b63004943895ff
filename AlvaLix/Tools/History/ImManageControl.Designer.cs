namespace AlvaLix.Tools.History
{
    partial class ImManageControl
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
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImManageControl));
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.flipPageControl1 = new AlvaLix.Tools.History.FlipPageControl();
            this.dtp_chatDate = new System.Windows.Forms.DateTimePicker();
            this.rtbChat = new AlvaLix.Common.RichTextBox.RichTextBoxEx();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 434);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(393, 27);
            this.panel2.TabIndex = 10;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Transparent;
            this.panel4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel4.BackgroundImage")));
            this.panel4.Controls.Add(this.flipPageControl1);
            this.panel4.Controls.Add(this.dtp_chatDate);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(393, 27);
            this.panel4.TabIndex = 1;
            // 
            // flipPageControl1
            // 
            this.flipPageControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flipPageControl1.BackPageEnable = true;
            this.flipPageControl1.FirstPageEnable = true;
            this.flipPageControl1.LastPageEnable = true;
            this.flipPageControl1.Location = new System.Drawing.Point(177, 2);
            this.flipPageControl1.Name = "flipPageControl1";
            this.flipPageControl1.NextPageEnable = true;
            this.flipPageControl1.PageSize = 1;
            this.flipPageControl1.PageSizeInfo = "1";
            this.flipPageControl1.Size = new System.Drawing.Size(205, 23);
            this.flipPageControl1.TabIndex = 5;
            this.flipPageControl1.FirstPageClick += new System.EventHandler(this.tsb_fristPage_Click);
            this.flipPageControl1.BackPageClick += new System.EventHandler(this.tsb_backPage_Click);
            this.flipPageControl1.NextPageClick += new System.EventHandler(this.tab_nextPage_Click);
            this.flipPageControl1.LastPageClick += new System.EventHandler(this.tab_lastPage_Click);
            // 
            // dtp_chatDate
            // 
            this.dtp_chatDate.CustomFormat = "yyyy-MM-dd";
            this.dtp_chatDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_chatDate.Location = new System.Drawing.Point(6, 3);
            this.dtp_chatDate.Name = "dtp_chatDate";
            this.dtp_chatDate.Size = new System.Drawing.Size(100, 21);
            this.dtp_chatDate.TabIndex = 1;
            this.dtp_chatDate.ValueChanged += new System.EventHandler(this.dtp_chatDate_ValueChanged);
            // 
            // rtbChat
            // 
            this.rtbChat.BackColor = System.Drawing.SystemColors.Window;
            this.rtbChat.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbChat.CanClearAll = true;
            this.rtbChat.DetectUrls = true;
            this.rtbChat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbChat.HiglightColor = AlvaLix.Common.RichTextBox.RtfColor.White;
            this.rtbChat.Location = new System.Drawing.Point(0, 0);
            this.rtbChat.Name = "rtbChat";
            this.rtbChat.ReadOnly = true;
            this.rtbChat.Size = new System.Drawing.Size(393, 434);
            this.rtbChat.TabIndex = 11;
            this.rtbChat.Text = "";
            this.rtbChat.TextColor = AlvaLix.Common.RichTextBox.RtfColor.Black;
            // 
            // ImManageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbChat);
            this.Controls.Add(this.panel2);
            this.Name = "ImManageControl";
            this.Size = new System.Drawing.Size(393, 461);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private AlvaLix.Common.RichTextBox.RichTextBoxEx rtbChat;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.DateTimePicker dtp_chatDate;
        private FlipPageControl flipPageControl1;
        private System.Windows.Forms.ImageList imageList1;
    }
}
