namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    partial class TransferStationPanelControl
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
            this.p_extNos = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // p_extNos
            // 
            this.p_extNos.Location = new System.Drawing.Point(0, 0);
            this.p_extNos.Name = "p_extNos";
            this.p_extNos.Size = new System.Drawing.Size(120, 293);
            this.p_extNos.TabIndex = 0;
            // 
            // TransferStationPanelControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.p_extNos);
            this.Name = "TransferStationPanelControl";
            this.Size = new System.Drawing.Size(120, 293);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel p_extNos;

    }
}
