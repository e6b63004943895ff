namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    partial class PhoneKeyBoardExControl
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
                toolTip1.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoneKeyBoardExControl));
            this.btn_hide = new AlvaLix.WinFormControl.ButtonExt();
            this.phoneKeyBoardControl1 = new PhoneKeyBoardControl();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // btn_hide
            // 
            this.btn_hide.BackColor = System.Drawing.Color.Transparent;
            this.btn_hide.BackgroundImage = global::AlvaLix.Resource.Properties.Resources.SIP_next;
            this.btn_hide.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btn_hide.Location = new System.Drawing.Point(107, 195);
            this.btn_hide.MouseEnterImg = global::AlvaLix.Resource.Properties.Resources.SIP_next_mouseOn;
            this.btn_hide.MouseLeaveImg = global::AlvaLix.Resource.Properties.Resources.SIP_next;
            this.btn_hide.Name = "btn_hide";
            this.btn_hide.Size = new System.Drawing.Size(26, 26);
            this.btn_hide.TabIndex = 58;
            this.btn_hide.TabStop = false;
            this.btn_hide.TextLocation = new System.Drawing.Point(-7, 0);
            this.btn_hide.Texts = "label1";
            this.btn_hide.TextVisible = false;
            this.btn_hide.ButtonClick += new System.EventHandler(this.btn_hide_ButtonClick);
            // 
            // phoneKeyBoardControl1
            // 
            this.phoneKeyBoardControl1.BackColor = System.Drawing.Color.Transparent;
            this.phoneKeyBoardControl1.Location = new System.Drawing.Point(0, 4);
            this.phoneKeyBoardControl1.Name = "phoneKeyBoardControl1";
            this.phoneKeyBoardControl1.Size = new System.Drawing.Size(239, 188);
            this.phoneKeyBoardControl1.TabIndex = 0;
            // 
            // PhoneKeyBoardExControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_hide);
            this.Controls.Add(this.phoneKeyBoardControl1);
            this.Name = "PhoneKeyBoardExControl";
            this.Size = new System.Drawing.Size(239, 227);
            this.ResumeLayout(false);

        }
        #endregion

        private PhoneKeyBoardControl phoneKeyBoardControl1;
        private AlvaLix.WinFormControl.ButtonExt btn_hide;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
