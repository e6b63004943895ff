namespace Update
{
    partial class DownloadFilesForm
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

        private void InitializeComponent()
        {
            AlvaLix.WinFormControl.ProgressBarColorTable progressBarColorTable1 = new AlvaLix.WinFormControl.ProgressBarColorTable();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadFilesForm));
            this.lbProcessValue = new System.Windows.Forms.Label();
            this.progressBarEx1 = new AlvaLix.WinFormControl.ProgressBarEx();
            this.lbFileInfo = new System.Windows.Forms.Label();
            this.lblSummary = new System.Windows.Forms.Label();
            this.btCancel = new AlButton();
            this.SuspendLayout();
            // 
            // lbProcessValue
            // 
            this.lbProcessValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbProcessValue.AutoSize = true;
            this.lbProcessValue.BackColor = System.Drawing.Color.Transparent;
            this.lbProcessValue.Location = new System.Drawing.Point(334, 120);
            this.lbProcessValue.Name = "lbProcessValue";
            this.lbProcessValue.Size = new System.Drawing.Size(41, 12);
            this.lbProcessValue.TabIndex = 40;
            this.lbProcessValue.Text = "label1";
            // 
            // progressBarEx1
            // 
            this.progressBarEx1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBarEx1.ColorTable = progressBarColorTable1;
            this.progressBarEx1.FormatString = "";
            this.progressBarEx1.Location = new System.Drawing.Point(13, 87);
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Size = new System.Drawing.Size(362, 18);
            this.progressBarEx1.TabIndex = 39;
            // 
            // lbFileInfo
            // 
            this.lbFileInfo.AutoSize = true;
            this.lbFileInfo.BackColor = System.Drawing.Color.Transparent;
            this.lbFileInfo.Location = new System.Drawing.Point(12, 120);
            this.lbFileInfo.Name = "lbFileInfo";
            this.lbFileInfo.Size = new System.Drawing.Size(53, 12);
            this.lbFileInfo.TabIndex = 17;
            this.lbFileInfo.Text = "文件信息";
            // 
            // lblSummary
            // 
            this.lblSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSummary.BackColor = System.Drawing.Color.Transparent;
            this.lblSummary.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblSummary.Location = new System.Drawing.Point(10, 37);
            this.lblSummary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Padding = new System.Windows.Forms.Padding(30, 0, 0, 0);
            this.lblSummary.Size = new System.Drawing.Size(368, 41);
            this.lblSummary.TabIndex = 11;
            this.lblSummary.Text = "label6";
            this.lblSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.BackColor = System.Drawing.Color.Transparent;
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(297, 141);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 0;
            this.btCancel.Text = "取消(&C)";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // DownloadFilesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(390, 176);
            this.Controls.Add(this.lbProcessValue);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.progressBarEx1);
            this.Controls.Add(this.lbFileInfo);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.FormSystemBtnSet = BasicAlForm.FormSystemBtn.btn_miniAndbtn_close;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsResize = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(390, 176);
            this.MinimumSize = new System.Drawing.Size(390, 176);
            this.Name = "DownloadFilesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "升级文件下载中";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.Form2_Shown);
            this.Controls.SetChildIndex(this.btCancel, 0);
            this.Controls.SetChildIndex(this.lbFileInfo, 0);
            this.Controls.SetChildIndex(this.progressBarEx1, 0);
            this.Controls.SetChildIndex(this.lblSummary, 0);
            this.Controls.SetChildIndex(this.lbProcessValue, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblSummary;
        private AlButton btCancel;
        private System.Windows.Forms.Label lbFileInfo;
        private AlvaLix.WinFormControl.ProgressBarEx progressBarEx1;
        private System.Windows.Forms.Label lbProcessValue;
    }
}
