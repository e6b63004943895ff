using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common.Labels;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group
{
    partial class FileListItemControl
    {
        private System.ComponentModel.IContainer components;
        private Label lblFileName;
        private PictureBox picImage;
        private Label lblCreated;
        private Label lblCreateDate;
        private Label lblFileSize;
        private MouseStatusLabel lblDelete;
        private MouseStatusLabel lblDownload;
        private ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (toolTip1 != null)
            {
                toolTip1.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblFileName = new Label();
            this.picImage = new PictureBox();
            this.lblCreated = new Label();
            this.lblCreateDate = new Label();
            this.lblFileSize = new Label();
            this.toolTip1 = new ToolTip(this.components);
            this.lblDownload = new MouseStatusLabel();
            this.lblDelete = new MouseStatusLabel();
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFileName
            // 
            this.lblFileName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblFileName.AutoEllipsis = true;
            this.lblFileName.Location = new Point(29, 6);
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.Size = new Size(313, 13);
            this.lblFileName.TabIndex = 0;
            this.lblFileName.Text = "培训资料.docx";
            // 
            // picImage
            // 
            this.picImage.Location = new Point(2, 3);
            this.picImage.Name = "picImage";
            this.picImage.Size = new Size(24, 24);
            this.picImage.SizeMode = PictureBoxSizeMode.StretchImage;
            this.picImage.TabIndex = 1;
            this.picImage.TabStop = false;
            // 
            // lblCreated
            // 
            this.lblCreated.AutoSize = true;
            this.lblCreated.ForeColor = SystemColors.GrayText;
            this.lblCreated.Location = new Point(30, 26);
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.Size = new Size(41, 12);
            this.lblCreated.TabIndex = 0;
            this.lblCreated.Text = "张三";
            // 
            // lblCreateDate
            // 
            this.lblCreateDate.AutoSize = true;
            this.lblCreateDate.ForeColor = SystemColors.GrayText;
            this.lblCreateDate.Location = new Point(93, 26);
            this.lblCreateDate.Name = "lblCreateDate";
            this.lblCreateDate.Size = new Size(65, 12);
            this.lblCreateDate.TabIndex = 0;
            this.lblCreateDate.Text = "2012-04-23";
            // 
            // lblFileSize
            // 
            this.lblFileSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblFileSize.AutoSize = true;
            this.lblFileSize.ForeColor = SystemColors.GrayText;
            this.lblFileSize.Location = new Point(187, 26);
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.Size = new Size(35, 12);
            this.lblFileSize.TabIndex = 0;
            this.lblFileSize.Text = "5.26M";
            // 
            // lblDownload
            // 
            this.lblDownload.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblDownload.BackColor = Color.Transparent;
            this.lblDownload.Cursor = Cursors.Hand;
            this.lblDownload.ForeColor = Color.FromArgb(0, 114, 193);
            this.lblDownload.Location = new Point(289, 26);
            this.lblDownload.Name = "lblDownload";
            this.lblDownload.Size = new Size(53, 16);
            this.lblDownload.TabIndex = 0;
            this.lblDownload.Text = "下载";
            // 
            // lblDelete
            // 
            this.lblDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblDelete.BackColor = Color.Transparent;
            this.lblDelete.Cursor = Cursors.Hand;
            this.lblDelete.Enabled = false;
            this.lblDelete.ForeColor = Color.FromArgb(0, 114, 193);
            this.lblDelete.Location = new Point(246, 26);
            this.lblDelete.Name = "lblDelete";
            this.lblDelete.Size = new Size(42, 16);
            this.lblDelete.TabIndex = 0;
            this.lblDelete.Text = "删除";
            // 
            // FileListItemControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.picImage);
            this.Controls.Add(this.lblDownload);
            this.Controls.Add(this.lblDelete);
            this.Controls.Add(this.lblFileSize);
            this.Controls.Add(this.lblCreateDate);
            this.Controls.Add(this.lblCreated);
            this.Controls.Add(this.lblFileName);
            this.Name = "FileListItemControl";
            this.Size = new Size(348, 46);
            ((System.ComponentModel.ISupportInitialize)(this.picImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
