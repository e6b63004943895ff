namespace AlvaLix.Common.Setup.Sys
{
    partial class SysProxyControl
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
            this.netSettingControl1 = new AlvaLix.Main.NetSettingControl();
            this.SuspendLayout();
            // 
            // netSettingControl1
            // 
            this.netSettingControl1.BackColor = System.Drawing.Color.Transparent;
            this.netSettingControl1.IsChanged = false;
            this.netSettingControl1.Location = new System.Drawing.Point(0, 42);
            this.netSettingControl1.Name = "netSettingControl1";
            this.netSettingControl1.Size = new System.Drawing.Size(420, 211);
            this.netSettingControl1.TabIndex = 1;
            // 
            // SysProxyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.netSettingControl1);
            this.Name = "SysProxyControl";
            this.Controls.SetChildIndex(this.netSettingControl1, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private AlvaLix.Main.NetSettingControl netSettingControl1;

    }
}
