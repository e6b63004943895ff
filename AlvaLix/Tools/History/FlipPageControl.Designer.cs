namespace AlvaLix.Tools.History
{
    partial class FlipPageControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlipPageControl));
            this.bt_fristPage = new System.Windows.Forms.Button();
            this.bt_backPage = new System.Windows.Forms.Button();
            this.bt_nextPage = new System.Windows.Forms.Button();
            this.bt_lastPage = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pageSizeInfo = new System.Windows.Forms.Label();
            this.txt_pageSize = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_fristPage
            // 
            this.bt_fristPage.BackColor = System.Drawing.Color.Transparent;
            this.bt_fristPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bt_fristPage.FlatAppearance.BorderSize = 0;
            this.bt_fristPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.bt_fristPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_fristPage.Image = ((System.Drawing.Image)(resources.GetObject("bt_fristPage.Image")));
            this.bt_fristPage.Location = new System.Drawing.Point(1, 0);
            this.bt_fristPage.Name = "bt_fristPage";
            this.bt_fristPage.Size = new System.Drawing.Size(20, 20);
            this.bt_fristPage.TabIndex = 0;
            this.bt_fristPage.UseVisualStyleBackColor = false;
            this.bt_fristPage.Click += new System.EventHandler(this.bt_fristPage_Click);
            this.bt_fristPage.MouseHover += new System.EventHandler(this.bt_fristPage_MouseHover);
            // 
            // bt_backPage
            // 
            this.bt_backPage.BackColor = System.Drawing.Color.Transparent;
            this.bt_backPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bt_backPage.FlatAppearance.BorderSize = 0;
            this.bt_backPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.bt_backPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_backPage.Image = ((System.Drawing.Image)(resources.GetObject("bt_backPage.Image")));
            this.bt_backPage.Location = new System.Drawing.Point(20, 0);
            this.bt_backPage.Name = "bt_backPage";
            this.bt_backPage.Size = new System.Drawing.Size(20, 20);
            this.bt_backPage.TabIndex = 1;
            this.bt_backPage.UseVisualStyleBackColor = false;
            this.bt_backPage.Click += new System.EventHandler(this.bt_backPage_Click);
            this.bt_backPage.MouseHover += new System.EventHandler(this.bt_backPage_MouseHover);
            // 
            // bt_nextPage
            // 
            this.bt_nextPage.BackColor = System.Drawing.Color.Transparent;
            this.bt_nextPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bt_nextPage.FlatAppearance.BorderSize = 0;
            this.bt_nextPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.bt_nextPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_nextPage.Image = ((System.Drawing.Image)(resources.GetObject("bt_nextPage.Image")));
            this.bt_nextPage.Location = new System.Drawing.Point(157, 0);
            this.bt_nextPage.Name = "bt_nextPage";
            this.bt_nextPage.Size = new System.Drawing.Size(20, 20);
            this.bt_nextPage.TabIndex = 2;
            this.bt_nextPage.UseVisualStyleBackColor = false;
            this.bt_nextPage.Click += new System.EventHandler(this.bt_nextPage_Click);
            this.bt_nextPage.MouseHover += new System.EventHandler(this.bt_nextPage_MouseHover);
            // 
            // bt_lastPage
            // 
            this.bt_lastPage.BackColor = System.Drawing.Color.Transparent;
            this.bt_lastPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.bt_lastPage.FlatAppearance.BorderSize = 0;
            this.bt_lastPage.FlatAppearance.MouseOverBackColor = System.Drawing.Color.LightSkyBlue;
            this.bt_lastPage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bt_lastPage.Image = ((System.Drawing.Image)(resources.GetObject("bt_lastPage.Image")));
            this.bt_lastPage.Location = new System.Drawing.Point(176, 0);
            this.bt_lastPage.Name = "bt_lastPage";
            this.bt_lastPage.Size = new System.Drawing.Size(20, 20);
            this.bt_lastPage.TabIndex = 3;
            this.bt_lastPage.UseVisualStyleBackColor = false;
            this.bt_lastPage.Click += new System.EventHandler(this.bt_lastPage_Click);
            this.bt_lastPage.MouseHover += new System.EventHandler(this.bt_lastPage_MouseHover);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9.5F);
            this.label1.Location = new System.Drawing.Point(40, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(20, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "页";
            // 
            // pageSizeInfo
            // 
            this.pageSizeInfo.AutoSize = true;
            this.pageSizeInfo.BackColor = System.Drawing.Color.Transparent;
            this.pageSizeInfo.Font = new System.Drawing.Font("宋体", 10F);
            this.pageSizeInfo.Location = new System.Drawing.Point(131, 3);
            this.pageSizeInfo.Name = "pageSizeInfo";
            this.pageSizeInfo.Size = new System.Drawing.Size(14, 14);
            this.pageSizeInfo.TabIndex = 5;
            this.pageSizeInfo.Text = "1";
            // 
            // txt_pageSize
            // 
            this.txt_pageSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_pageSize.Font = new System.Drawing.Font("宋体", 9F);
            this.txt_pageSize.Location = new System.Drawing.Point(72, 0);
            this.txt_pageSize.Name = "txt_pageSize";
            this.txt_pageSize.Size = new System.Drawing.Size(37, 21);
            this.txt_pageSize.TabIndex = 6;
            this.txt_pageSize.Text = "1";
            this.txt_pageSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txt_pageSize.TextChanged += new System.EventHandler(this.txt_pageSize_TextChanged);
            this.txt_pageSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_pageSize_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 9.5F);
            this.label2.Location = new System.Drawing.Point(109, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(27, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "页/";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("宋体", 9.5F);
            this.label3.Location = new System.Drawing.Point(142, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "页";
            // 
            // FlipPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pageSizeInfo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txt_pageSize);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bt_lastPage);
            this.Controls.Add(this.bt_nextPage);
            this.Controls.Add(this.bt_backPage);
            this.Controls.Add(this.bt_fristPage);
            this.Name = "FlipPageControl";
            this.Size = new System.Drawing.Size(204, 23);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button bt_fristPage;
        private System.Windows.Forms.Button bt_backPage;
        private System.Windows.Forms.Button bt_nextPage;
        private System.Windows.Forms.Button bt_lastPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label pageSizeInfo;
        private System.Windows.Forms.TextBox txt_pageSize;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
    }
}
