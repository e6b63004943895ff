using AlvaLix.WinFormControl;
namespace AlvaLix.ControlLib.Tools.Fax
{
    partial class FaxItemOperateCtrl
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
            this.lbLook = new LinkLabelEx();
            this.lbForward = new LinkLabelEx();
            this.SuspendLayout();
            // 
            // lbLook
            // 
            this.lbLook.AutoSize = true;
            this.lbLook.BackColor = System.Drawing.Color.Transparent;
            this.lbLook.ForeColor = System.Drawing.Color.FromArgb(0x1, 0x5b, 0xab);
            this.lbLook.Location = new System.Drawing.Point(6, 4);
            this.lbLook.Name = "lbLook";
            this.lbLook.ShowUnderline = true;
            this.lbLook.Size = new System.Drawing.Size(29, 12);
            this.lbLook.TabIndex = 0;
            this.lbLook.Text = "查看";
            // 
            // lbForward
            // 
            this.lbForward.AutoSize = true;
            this.lbForward.BackColor = System.Drawing.Color.Transparent;
            this.lbForward.ForeColor = System.Drawing.Color.FromArgb(0x1, 0x5b, 0xab);
            this.lbForward.Location = new System.Drawing.Point(53, 4);
            this.lbForward.Name = "lbForward";
            this.lbForward.ShowUnderline = true;
            this.lbForward.Size = new System.Drawing.Size(29, 12);
            this.lbForward.TabIndex = 1;
            this.lbForward.Text = "转发";
            // 
            // FaxItemOperateCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbForward);
            this.Controls.Add(this.lbLook);
            this.Name = "FaxItemOperateCtrl";
            this.Size = new System.Drawing.Size(88, 20);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LinkLabelEx lbLook;
        private LinkLabelEx lbForward;
    }
}
