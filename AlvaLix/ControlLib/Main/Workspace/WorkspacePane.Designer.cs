namespace AlvaLix.ControlLib.Main.Workspace {
    using AlvaLix.Setting;

    partial class WorkspacePane {

        private UserBaseSetting userBaseSetting;

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkspacePane));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.publicContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OrderyByPublicGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OrderyByPublicContactMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.colleagueContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DepartmentStyleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayAllDepartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayFirstDepartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplaySecondDepartMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GroupByColleagueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ColleagueStyleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayAllPersonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DisplayAccountPersonMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CreatAccountMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.businessContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.OrderByCompanyGrpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OrderByCompanyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.CreateCompanyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.publicPanel = new ColumnNavPanel();
            this.colleaguePanel = new ColumnNavPanel();
            this.contactPanel = new ColumnNavPanel();
            this.businessPanel = new ColumnNavPanel();
            this.lastPanel = new ColumnNavPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.publicContextMenu.SuspendLayout();
            this.colleagueContextMenu.SuspendLayout();
            this.businessContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.publicPanel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.colleaguePanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.contactPanel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.businessPanel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.lastPanel, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(586, 77);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // publicContextMenu
            // 
            this.publicContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OrderyByPublicGroupMenuItem,
            this.OrderyByPublicContactMenuItem});
            this.publicContextMenu.Name = "groupContextMenu";
            this.publicContextMenu.Size = new System.Drawing.Size(137, 48);
            // 
            // OrderyByPublicGroupMenuItem
            // 
            this.OrderyByPublicGroupMenuItem.Checked = true;
            this.OrderyByPublicGroupMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OrderyByPublicGroupMenuItem.Name = "OrderyByPublicGroupMenuItem";
            this.OrderyByPublicGroupMenuItem.Size = new System.Drawing.Size(136, 22);
            this.OrderyByPublicGroupMenuItem.Text = "按分组显示";
            this.OrderyByPublicGroupMenuItem.Click += new System.EventHandler(this.OrderyByPublicGroupMenuItem_Click);
            // 
            // OrderyByPublicContactMenuItem
            // 
            this.OrderyByPublicContactMenuItem.Name = "OrderyByPublicContactMenuItem";
            this.OrderyByPublicContactMenuItem.Size = new System.Drawing.Size(136, 22);
            this.OrderyByPublicContactMenuItem.Text = "按人员显示";
            this.OrderyByPublicContactMenuItem.Click += new System.EventHandler(this.OrderyByPublicContactMenuItem_Click);
            // 
            // colleagueContextMenu
            // 
            this.colleagueContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DepartmentStyleMenuItem,
            this.ColleagueStyleMenuItem,
            this.CreatAccountMenuItem});
            this.colleagueContextMenu.Name = "colleagueContextMenu";
            this.colleagueContextMenu.Size = new System.Drawing.Size(149, 70);
            // 
            // DepartmentStyleMenuItem
            // 
            this.DepartmentStyleMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DisplayAllDepartMenuItem,
            this.DisplayFirstDepartMenuItem,
            this.DisplaySecondDepartMenuItem,
            this.GroupByColleagueMenuItem});
            this.DepartmentStyleMenuItem.Name = "DepartmentStyleMenuItem";
            this.DepartmentStyleMenuItem.Size = new System.Drawing.Size(148, 22);
            this.DepartmentStyleMenuItem.Text = "部门显示方式";
            // 
            // DisplayAllDepartMenuItem
            // 
            this.DisplayAllDepartMenuItem.Checked = true;
            this.DisplayAllDepartMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DisplayAllDepartMenuItem.Name = "DisplayAllDepartMenuItem";
            this.DisplayAllDepartMenuItem.Size = new System.Drawing.Size(156, 22);
            this.DisplayAllDepartMenuItem.Text = "全部部门显示  ";
            this.DisplayAllDepartMenuItem.Click += new System.EventHandler(this.DisplayDepartMenuItem_Click);
            // 
            // DisplayFirstDepartMenuItem
            // 
            this.DisplayFirstDepartMenuItem.Name = "DisplayFirstDepartMenuItem";
            this.DisplayFirstDepartMenuItem.Size = new System.Drawing.Size(156, 22);
            this.DisplayFirstDepartMenuItem.Text = "一级部门显示";
            this.DisplayFirstDepartMenuItem.Click += new System.EventHandler(this.DisplayDepartMenuItem_Click);
            // 
            // DisplaySecondDepartMenuItem
            // 
            this.DisplaySecondDepartMenuItem.Name = "DisplaySecondDepartMenuItem";
            this.DisplaySecondDepartMenuItem.Size = new System.Drawing.Size(156, 22);
            this.DisplaySecondDepartMenuItem.Text = "二级部门显示";
            this.DisplaySecondDepartMenuItem.Click += new System.EventHandler(this.DisplayDepartMenuItem_Click);
            // 
            // GroupByColleagueMenuItem
            // 
            this.GroupByColleagueMenuItem.Name = "GroupByColleagueMenuItem";
            this.GroupByColleagueMenuItem.Size = new System.Drawing.Size(156, 22);
            this.GroupByColleagueMenuItem.Text = "按人员显示";
            this.GroupByColleagueMenuItem.Visible = false;
            this.GroupByColleagueMenuItem.Click += new System.EventHandler(this.DisplayDepartMenuItem_Click);
            // 
            // ColleagueStyleMenuItem
            // 
            this.ColleagueStyleMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DisplayAllPersonMenuItem,
            this.DisplayAccountPersonMenuItem});
            this.ColleagueStyleMenuItem.Name = "ColleagueStyleMenuItem";
            this.ColleagueStyleMenuItem.Size = new System.Drawing.Size(148, 22);
            this.ColleagueStyleMenuItem.Text = "人员显示方式";
            // 
            // DisplayAllPersonMenuItem
            // 
            this.DisplayAllPersonMenuItem.Checked = true;
            this.DisplayAllPersonMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DisplayAllPersonMenuItem.Name = "DisplayAllPersonMenuItem";
            this.DisplayAllPersonMenuItem.Size = new System.Drawing.Size(136, 22);
            this.DisplayAllPersonMenuItem.Text = "所有人员";
            this.DisplayAllPersonMenuItem.Click += new System.EventHandler(this.DisplayPersonMenuItem_Click);
            // 
            // DisplayAccountPersonMenuItem
            // 
            this.DisplayAccountPersonMenuItem.Name = "DisplayAccountPersonMenuItem";
            this.DisplayAccountPersonMenuItem.Size = new System.Drawing.Size(136, 22);
            this.DisplayAccountPersonMenuItem.Text = "有账号人员";
            this.DisplayAccountPersonMenuItem.Click += new System.EventHandler(this.DisplayPersonMenuItem_Click);
            // 
            // CreatAccountMenuItem
            // 
            this.CreatAccountMenuItem.Name = "CreatAccountMenuItem";
            this.CreatAccountMenuItem.Size = new System.Drawing.Size(148, 22);
            this.CreatAccountMenuItem.Text = "创建员工账号";
            // 
            // businessContextMenu
            // 
            this.businessContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OrderByCompanyGrpMenuItem,
            this.OrderByCompanyMenuItem,
            this.toolStripSeparator3,
            this.CreateCompanyMenuItem});
            this.businessContextMenu.Name = "businessContextMenu";
            this.businessContextMenu.Size = new System.Drawing.Size(137, 76);
            // 
            // OrderByCompanyGrpMenuItem
            // 
            this.OrderByCompanyGrpMenuItem.Checked = true;
            this.OrderByCompanyGrpMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.OrderByCompanyGrpMenuItem.Name = "OrderByCompanyGrpMenuItem";
            this.OrderByCompanyGrpMenuItem.Size = new System.Drawing.Size(136, 22);
            this.OrderByCompanyGrpMenuItem.Text = "按分组显示";
            this.OrderByCompanyGrpMenuItem.Click += new System.EventHandler(this.OrderByCompanyGrpMenuItem_Click);
            // 
            // OrderByCompanyMenuItem
            // 
            this.OrderByCompanyMenuItem.Name = "OrderByCompanyMenuItem";
            this.OrderByCompanyMenuItem.Size = new System.Drawing.Size(136, 22);
            this.OrderByCompanyMenuItem.Text = "按单位显示";
            this.OrderByCompanyMenuItem.Click += new System.EventHandler(this.OrderByCompanyMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(133, 6);
            // 
            // CreateCompanyMenuItem
            // 
            this.CreateCompanyMenuItem.Name = "CreateCompanyMenuItem";
            this.CreateCompanyMenuItem.Size = new System.Drawing.Size(136, 22);
            this.CreateCompanyMenuItem.Text = "创建单位";
            this.CreateCompanyMenuItem.Click += new System.EventHandler(this.CreateCompanyMenuItem_Click);
            // 
            // contactContextMenu
            // 
            this.contactContextMenu.Name = "contactContextMenu";
            this.contactContextMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // publicPanel
            // 
            this.publicPanel.BackColor = System.Drawing.Color.Transparent;
            this.publicPanel.BackgroundDefaultImage = ((System.Drawing.Image)(resources.GetObject("publicPanel.BackgroundDefaultImage")));
            this.publicPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.publicPanel.BackgroundSelectImage = ((System.Drawing.Image)(resources.GetObject("publicPanel.BackgroundSelectImage")));
            this.publicPanel.ContextMenuStrip = this.publicContextMenu;
            this.publicPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.publicPanel.DropdownImgWidth = 13;
            this.publicPanel.Location = new System.Drawing.Point(351, 0);
            this.publicPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.publicPanel.Name = "publicPanel";
            this.publicPanel.Size = new System.Drawing.Size(117, 77);
            this.publicPanel.TabIndex = 4;
            this.publicPanel.Title = "外部联系人";
            this.publicPanel.PanelClicks += new System.EventHandler(this.publicPanel_Click);
            this.publicPanel.Click += new System.EventHandler(this.publicPanel_Click);
            // 
            // colleaguePanel
            // 
            this.colleaguePanel.BackColor = System.Drawing.Color.Transparent;
            this.colleaguePanel.BackgroundDefaultImage = ((System.Drawing.Image)(resources.GetObject("colleaguePanel.BackgroundDefaultImage")));
            this.colleaguePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.colleaguePanel.BackgroundSelectImage = ((System.Drawing.Image)(resources.GetObject("colleaguePanel.BackgroundSelectImage")));
            this.colleaguePanel.ContextMenuStrip = this.colleagueContextMenu;
            this.colleaguePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colleaguePanel.DropdownImgWidth = 13;
            this.colleaguePanel.Location = new System.Drawing.Point(0, 0);
            this.colleaguePanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.colleaguePanel.Name = "colleaguePanel";
            this.colleaguePanel.Size = new System.Drawing.Size(117, 77);
            this.colleaguePanel.TabIndex = 0;
            this.colleaguePanel.Title = "同事";
            this.colleaguePanel.PanelClicks += new System.EventHandler(this.colleaguePanel_Click);
            this.colleaguePanel.Click += new System.EventHandler(this.colleaguePanel_Click);
            // 
            // contactPanel
            // 
            this.contactPanel.BackColor = System.Drawing.Color.Transparent;
            this.contactPanel.BackgroundDefaultImage = ((System.Drawing.Image)(resources.GetObject("contactPanel.BackgroundDefaultImage")));
            this.contactPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.contactPanel.BackgroundSelectImage = ((System.Drawing.Image)(resources.GetObject("contactPanel.BackgroundSelectImage")));
            this.contactPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contactPanel.DropdownImgWidth = 13;
            this.contactPanel.Location = new System.Drawing.Point(117, 0);
            this.contactPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.contactPanel.Name = "contactPanel";
            this.contactPanel.Size = new System.Drawing.Size(117, 77);
            this.contactPanel.TabIndex = 1;
            this.contactPanel.Title = "通信组";
            this.contactPanel.PanelClicks += new System.EventHandler(this.contactPanel_Click);
            this.contactPanel.Click += new System.EventHandler(this.contactPanel_Click);
            // 
            // businessPanel
            // 
            this.businessPanel.BackColor = System.Drawing.Color.Transparent;
            this.businessPanel.BackgroundDefaultImage = ((System.Drawing.Image)(resources.GetObject("businessPanel.BackgroundDefaultImage")));
            this.businessPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.businessPanel.BackgroundSelectImage = ((System.Drawing.Image)(resources.GetObject("businessPanel.BackgroundSelectImage")));
            this.businessPanel.ContextMenuStrip = this.businessContextMenu;
            this.businessPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.businessPanel.DropdownImgWidth = 13;
            this.businessPanel.Location = new System.Drawing.Point(468, 0);
            this.businessPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.businessPanel.Name = "businessPanel";
            this.businessPanel.Size = new System.Drawing.Size(118, 77);
            this.businessPanel.TabIndex = 2;
            this.businessPanel.Title = "网站访客";
            this.businessPanel.PanelClicks += new System.EventHandler(this.businessPanel_Click);
            this.businessPanel.Click += new System.EventHandler(this.businessPanel_Click);
            // 
            // lastPanel
            // 
            this.lastPanel.BackColor = System.Drawing.Color.Transparent;
            this.lastPanel.BackgroundDefaultImage = ((System.Drawing.Image)(resources.GetObject("lastPanel.BackgroundDefaultImage")));
            this.lastPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.lastPanel.BackgroundSelectImage = ((System.Drawing.Image)(resources.GetObject("lastPanel.BackgroundSelectImage")));
            this.lastPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lastPanel.DropdownImgWidth = 13;
            this.lastPanel.Location = new System.Drawing.Point(234, 0);
            this.lastPanel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lastPanel.Name = "lastPanel";
            this.lastPanel.Size = new System.Drawing.Size(117, 77);
            this.lastPanel.TabIndex = 3;
            this.lastPanel.Title = "最近联系人";
            this.lastPanel.PanelClicks += new System.EventHandler(this.lastPanel_Click);
            this.lastPanel.Click += new System.EventHandler(this.lastPanel_Click);
            // 
            // WorkspacePane
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "WorkspacePane";
            this.Size = new System.Drawing.Size(586, 77);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.publicContextMenu.ResumeLayout(false);
            this.colleagueContextMenu.ResumeLayout(false);
            this.businessContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        

        #endregion
        
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private ColumnNavPanel colleaguePanel;
        private ColumnNavPanel contactPanel;
        private ColumnNavPanel businessPanel;
        private ColumnNavPanel lastPanel;
        private System.Windows.Forms.ContextMenuStrip colleagueContextMenu;
        private System.Windows.Forms.ToolStripMenuItem DisplayAllDepartMenuItem;
        private System.Windows.Forms.ContextMenuStrip contactContextMenu;
        private System.Windows.Forms.ContextMenuStrip publicContextMenu;
        private ColumnNavPanel publicPanel;
        private System.Windows.Forms.ToolStripMenuItem DisplayFirstDepartMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplaySecondDepartMenuItem;
        private System.Windows.Forms.ToolStripMenuItem GroupByColleagueMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OrderyByPublicGroupMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OrderyByPublicContactMenuItem;
        private System.Windows.Forms.ContextMenuStrip businessContextMenu;
        private System.Windows.Forms.ToolStripMenuItem OrderByCompanyGrpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OrderByCompanyMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CreateCompanyMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem DepartmentStyleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ColleagueStyleMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplayAllPersonMenuItem;
        private System.Windows.Forms.ToolStripMenuItem DisplayAccountPersonMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CreatAccountMenuItem;
    }
}
