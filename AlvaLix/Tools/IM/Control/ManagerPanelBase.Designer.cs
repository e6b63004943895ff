namespace AlvaLix.Tools.IM.Control
{
    partial class ManagerPanelBase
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManagerPanelBase));
            this.contentPanel = new System.Windows.Forms.Panel();
            this.navigatePanel = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.Color.Transparent;
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(0, 25);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(330, 302);
            this.contentPanel.TabIndex = 3;
            // 
            // navigatePanel
            // 
            this.navigatePanel.BackColor = System.Drawing.Color.Transparent;
            this.navigatePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("navigatePanel.BackgroundImage")));
            this.navigatePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.navigatePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.navigatePanel.Location = new System.Drawing.Point(0, 0);
            this.navigatePanel.Margin = new System.Windows.Forms.Padding(0);
            this.navigatePanel.Name = "navigatePanel";
            this.navigatePanel.Size = new System.Drawing.Size(330, 25);
            this.navigatePanel.TabIndex = 2;
            // 
            // ManagerPanelBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.navigatePanel);
            this.Name = "ManagerPanelBase";
            this.Size = new System.Drawing.Size(330, 327);
            this.ResumeLayout(false);
        }

        protected System.Windows.Forms.Panel contentPanel;
        protected System.Windows.Forms.FlowLayoutPanel navigatePanel;
    }
}
