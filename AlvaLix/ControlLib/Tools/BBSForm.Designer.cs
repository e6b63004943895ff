namespace AlvaLix.ControlLib.Tools
{
    partial class BBSForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BBSForm));
            this.tabCtrl = new AlvaLix.Skin.TabControlEx();
            this.tabPageReceive = new System.Windows.Forms.TabPage();
            this.bbsViewReceiveCtrl = new AlvaLix.ControlLib.Tools.BBS.BBSControl.BBSViewReceiveCtrl();
            this.tabPageSend = new System.Windows.Forms.TabPage();
            this.bbsSendCtrl1 = new AlvaLix.ControlLib.Tools.BBS.BBSControl.BBSSendCtrl();
            this.tabPageSendRecord = new System.Windows.Forms.TabPage();
            this.bbsSendRecord = new AlvaLix.ControlLib.Tools.BBS.BBSControl.BBSSendRecord();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.ToolStrip();
            this.deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuItem = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmQuickPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.tabCtrl.SuspendLayout();
            this.tabPageReceive.SuspendLayout();
            this.tabPageSend.SuspendLayout();
            this.tabPageSendRecord.SuspendLayout();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabCtrl
            // 
            this.tabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCtrl.ArrowColor = System.Drawing.Color.FromArgb(0, 79, 125);
            this.tabCtrl.Controls.Add(this.tabPageReceive);
            this.tabCtrl.Controls.Add(this.tabPageSend);
            this.tabCtrl.Controls.Add(this.tabPageSendRecord);
            this.tabCtrl.ItemSize = new System.Drawing.Size(72, 25);
            this.tabCtrl.Location = new System.Drawing.Point(11, 40);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(562, 465);
            this.tabCtrl.TabIndex = 43;
            // 
            // tabPageReceive
            // 
            this.tabPageReceive.Controls.Add(this.bbsViewReceiveCtrl);
            this.tabPageReceive.Location = new System.Drawing.Point(4, 29);
            this.tabPageReceive.Name = "tabPageReceive";
            this.tabPageReceive.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReceive.Size = new System.Drawing.Size(554, 432);
            this.tabPageReceive.TabIndex = 1;
            this.tabPageReceive.Text = "已收公告";
            this.tabPageReceive.UseVisualStyleBackColor = true;
            // 
            // bbsViewReceiveCtrl
            // 
            this.bbsViewReceiveCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bbsViewReceiveCtrl.Location = new System.Drawing.Point(3, 3);
            this.bbsViewReceiveCtrl.Name = "bbsViewReceiveCtrl";
            this.bbsViewReceiveCtrl.Size = new System.Drawing.Size(548, 426);
            this.bbsViewReceiveCtrl.TabIndex = 0;
            // 
            // tabPageSend
            // 
            this.tabPageSend.Controls.Add(this.bbsSendCtrl1);
            this.tabPageSend.Location = new System.Drawing.Point(4, 29);
            this.tabPageSend.Name = "tabPageSend";
            this.tabPageSend.Size = new System.Drawing.Size(554, 432);
            this.tabPageSend.TabIndex = 2;
            this.tabPageSend.Text = "发送公告";
            this.tabPageSend.UseVisualStyleBackColor = true;
            // 
            // bbsSendCtrl1
            // 
            this.bbsSendCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bbsSendCtrl1.Location = new System.Drawing.Point(0, 0);
            this.bbsSendCtrl1.Name = "bbsSendCtrl1";
            this.bbsSendCtrl1.Size = new System.Drawing.Size(192, 70);
            this.bbsSendCtrl1.TabIndex = 0;
            // 
            // tabPageSendRecord
            // 
            this.tabPageSendRecord.Controls.Add(this.bbsSendRecord);
            this.tabPageSendRecord.Location = new System.Drawing.Point(4, 29);
            this.tabPageSendRecord.Name = "tabPageSendRecord";
            this.tabPageSendRecord.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSendRecord.Size = new System.Drawing.Size(554, 432);
            this.tabPageSendRecord.TabIndex = 3;
            this.tabPageSendRecord.Text = "发送记录";
            this.tabPageSendRecord.UseVisualStyleBackColor = true;
            // 
            // bbsSendRecord
            // 
            this.bbsSendRecord.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bbsSendRecord.Location = new System.Drawing.Point(3, 3);
            this.bbsSendRecord.Name = "bbsSendRecord";
            this.bbsSendRecord.Size = new System.Drawing.Size(548, 426);
            this.bbsSendRecord.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.Color.FromArgb(234, 247, 254);
            this.panel1.Controls.Add(this.menuStrip1);
            this.panel1.Location = new System.Drawing.Point(301, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(275, 26);
            this.panel1.TabIndex = 44;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteMenuItem,
            this.exportMenuItem,
            this.copyMenuItem,
            this.printMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(275, 25);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteMenuItem.Image")));
            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Size = new System.Drawing.Size(60, 25);
            this.deleteMenuItem.Text = "删除";
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exportMenuItem.Image")));
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Size = new System.Drawing.Size(60, 25);
            this.exportMenuItem.Text = "导出";
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyMenuItem.Image")));
            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Size = new System.Drawing.Size(60, 25);
            this.copyMenuItem.Text = "复制";
            // 
            // printMenuItem
            // 
            this.printMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmPrint,
            this.tsmQuickPrint,
            this.tsmPrintPreview});
            this.printMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printMenuItem.Image")));
            this.printMenuItem.Name = "printMenuItem";
            this.printMenuItem.Size = new System.Drawing.Size(61, 22);
            this.printMenuItem.Text = "打印";
            // 
            // tsmPrint
            // 
            this.tsmPrint.Name = "tsmPrint";
            this.tsmPrint.Size = new System.Drawing.Size(124, 22);
            this.tsmPrint.Text = "打印";
            // 
            // tsmQuickPrint
            // 
            this.tsmQuickPrint.Name = "tsmQuickPrint";
            this.tsmQuickPrint.Size = new System.Drawing.Size(124, 22);
            this.tsmQuickPrint.Text = "快速打印";
            // 
            // tsmPrintPreview
            // 
            this.tsmPrintPreview.Name = "tsmPrintPreview";
            this.tsmPrintPreview.Size = new System.Drawing.Size(124, 22);
            this.tsmPrintPreview.Text = "打印预览";
            // 
            // BBSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 517);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabCtrl);
            this.MinimumSize = new System.Drawing.Size(528, 500);
            this.Name = "BBSForm";
            this.Text = "电子公告";
            this.Controls.SetChildIndex(this.tabCtrl, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.tabCtrl.ResumeLayout(false);
            this.tabPageReceive.ResumeLayout(false);
            this.tabPageSend.ResumeLayout(false);
            this.tabPageSendRecord.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private AlvaLix.Skin.TabControlEx tabCtrl;
        private System.Windows.Forms.TabPage tabPageReceive;
        private AlvaLix.ControlLib.Tools.BBS.BBSControl.BBSViewReceiveCtrl bbsViewReceiveCtrl;
        private System.Windows.Forms.TabPage tabPageSend;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton printMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmPrint;
        private System.Windows.Forms.ToolStripMenuItem tsmQuickPrint;
        private System.Windows.Forms.ToolStripMenuItem tsmPrintPreview;
        private AlvaLix.ControlLib.Tools.BBS.BBSControl.BBSSendCtrl bbsSendCtrl1;
        private System.Windows.Forms.TabPage tabPageSendRecord;
        private AlvaLix.ControlLib.Tools.BBS.BBSControl.BBSSendRecord bbsSendRecord;
    }
}
