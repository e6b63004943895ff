namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    partial class PhoneCallDetailControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhoneCallDetailControl));
            this.phoneScreenControl1 = new AlvaLix.ControlLib.Tools.VOIP.Control.PhoneScreenControl();
            this.phoneCallListControl1 = new AlvaLix.ControlLib.Tools.VOIP.Control.PhoneCallListControl();
            this.phoneKeyBoardExControl1 = new AlvaLix.ControlLib.Tools.VOIP.Control.PhoneKeyBoardExControl();
            this.phoneManageControl1 = new AlvaLix.ControlLib.Tools.VOIP.Control.PhoneManageControl();
            this.SuspendLayout();
            // 
            // phoneScreenControl1
            // 
            this.phoneScreenControl1.BackColor = System.Drawing.Color.Transparent;
            this.phoneScreenControl1.Location = new System.Drawing.Point(0, 0);
            this.phoneScreenControl1.Name = "phoneScreenControl1";
            this.phoneScreenControl1.Size = new System.Drawing.Size(239, 84);
            this.phoneScreenControl1.TabIndex = 45;
            // 
            // phoneCallListControl1
            // 
            this.phoneCallListControl1.CallLists = ((System.Collections.Hashtable)(resources.GetObject("phoneCallListControl1.CallLists")));
            this.phoneCallListControl1.Location = new System.Drawing.Point(0, 0);
            this.phoneCallListControl1.Name = "phoneCallListControl1";
            this.phoneCallListControl1.Size = new System.Drawing.Size(239, 84);
            this.phoneCallListControl1.TabIndex = 44;
            // 
            // phoneKeyBoardExControl1
            // 
            this.phoneKeyBoardExControl1.Location = new System.Drawing.Point(0, 132);
            this.phoneKeyBoardExControl1.Name = "phoneKeyBoardExControl1";
            this.phoneKeyBoardExControl1.Size = new System.Drawing.Size(239, 223);
            this.phoneKeyBoardExControl1.TabIndex = 43;
            this.phoneKeyBoardExControl1.Visible = false;
            // 
            // phoneManageControl1
            // 
            this.phoneManageControl1.Location = new System.Drawing.Point(0, 81);
            this.phoneManageControl1.Name = "phoneManageControl1";
            this.phoneManageControl1.Size = new System.Drawing.Size(239, 276);
            this.phoneManageControl1.TabIndex = 42;
            // 
            // PhoneCallDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.phoneScreenControl1);
            this.Controls.Add(this.phoneCallListControl1);
            this.Controls.Add(this.phoneKeyBoardExControl1);
            this.Controls.Add(this.phoneManageControl1);
            this.Name = "PhoneCallDetailControl";
            this.Size = new System.Drawing.Size(239, 360);
            this.ResumeLayout(false);

        }

        #endregion

        private PhoneManageControl phoneManageControl1;
        private PhoneKeyBoardExControl phoneKeyBoardExControl1;
        private PhoneCallListControl phoneCallListControl1;
        private PhoneScreenControl phoneScreenControl1;
    }
}
