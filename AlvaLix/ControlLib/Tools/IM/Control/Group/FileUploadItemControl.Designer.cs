namespace AlvaLix.ControlLib.Tools.IM.Control.Group
{
    partial class FileUploadItemControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            AlvaLix.Skin.ProgressBarColorTable progressBarColorTable2 = new AlvaLix.Skin.ProgressBarColorTable();
            this.lblSpeedTitle = new System.Windows.Forms.Label();
            this.lbCancel = new System.Windows.Forms.Label();
            this.lblProgressInfo = new System.Windows.Forms.Label();
            this.lblFileName = new System.Windows.Forms.Label();
            this.progressBar1 = new AlvaLix.Skin.ProgressBarExt();
            this.picImage = new System.Windows.Forms.PictureBox();
            this.lblUploadInfo = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSpeedTitle
            // 
            this.lblSpeedTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSpeedTitle.AutoSize = true;
            this.lblSpeedTitle.Location = new System.Drawing.Point(212, 23);
            this.lblSpeedTitle.Name = "lblSpeedTitle";
            this.lblSpeedTitle.Size = new System.Drawing.Size(29, 12);
            this.lblSpeedTitle.TabIndex = 19;
            this.lblSpeedTitle.Text = "速度";
            // 
            // lbCancel
            // 
            this.lbCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCancel.AutoSize = true;
            this.lbCancel.BackColor = System.Drawing.Color.Transparent;
            this.lbCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(98)))), ((int)(((byte)(180)))));
            this.lbCancel.Location = new System.Drawing.Point(270, 3);
            this.lbCancel.Name = "lbCancel";
            this.lbCancel.Size = new System.Drawing.Size(29, 12);
            this.lbCancel.TabIndex = 9;
            this.lbCancel.Text = "取消";
            this.lbCancel.Click += new System.EventHandler(this.lbCancel_Click);
            // 
            // lblProgressInfo
            // 
            this.lblProgressInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgressInfo.AutoSize = true;
            this.lblProgressInfo.Font = new System.Drawing.Font("宋体", 9F);
            this.lblProgressInfo.Location = new System.Drawing.Point(246, 23);
            this.lblProgressInfo.Name = "lblProgressInfo";
            this.lblProgressInfo.Size = new System.Drawing.Size(47, 12);
            this.lblProgressInfo.TabIndex = 4;
            this.lblProgressInfo.Text = "150kb/s";
            // 
            // lblFileName
            // 
            this.lblFileName.AutoEllipsis = true;
            this.lblFileName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFileName.Location = new System.Drawing.Point(23, 2);
            this.lblFileName.MaximumSize = new System.Drawing.Size(200, 15);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new System.Drawing.Size(190, 15);
            this.lblFileName.TabIndex = 4;
            this.lblFileName.Text = "my.txt";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.ColorTable = progressBarColorTable2;
            this.progressBar1.ForeColor = System.Drawing.Color.Blue;
            this.progressBar1.FormatString = "";
            this.progressBar1.Location = new System.Drawing.Point(3, 24);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(207, 13);
            this.progressBar1.TabIndex = 0;
            // 
            // picImage
            // 
            this.picImage.Location = new System.Drawing.Point(3, 2);
            this.picImage.Name = "picImage";
            this.picImage.Size = new System.Drawing.Size(16, 16);
            this.picImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picImage.TabIndex = 5;
            this.picImage.TabStop = false;
            // 
            // lblUploadInfo
            // 
            this.lblUploadInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUploadInfo.Location = new System.Drawing.Point(3, 24);
            this.lblUploadInfo.Name = "lblUploadInfo";
            this.lblUploadInfo.Size = new System.Drawing.Size(296, 15);
            this.lblUploadInfo.TabIndex = 21;
            this.lblUploadInfo.Text = "上传文件完成";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Silver;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Location = new System.Drawing.Point(0, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(307, 1);
            this.label1.TabIndex = 20;
            this.label1.Text = "label1";
            // 
            // FileUploadItemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSpeedTitle);
            this.Controls.Add(this.lbCancel);
            this.Controls.Add(this.picImage);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblProgressInfo);
            this.Controls.Add(this.lblUploadInfo);
            this.Name = "FileUploadItemControl";
            this.Size = new System.Drawing.Size(307, 44);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


        private AlvaLix.Skin.ProgressBarExt progressBar1;

        private System.Windows.Forms.Label lblFileName;

        private System.Windows.Forms.PictureBox picImage;

        private System.Windows.Forms.Label lblProgressInfo;

        private System.Windows.Forms.Label lbCancel;

        private System.Windows.Forms.Label lblSpeedTitle;
        private System.Windows.Forms.Label lblUploadInfo;

        private System.Windows.Forms.Label label1;
    }
}
