/*
 * Provides a toolbar user control with a logo picture box that opens and closes a context menu
 * upward, plus a strip of icon buttons that open the setup form, the message manager, the
 * bulk-file status form and a browser login page. At load, the designer's context menu is moved
 * from the picture box into the mainMenu field, so the menu never opens by itself. MouseDown
 * reattaches it on a single left click and shows or closes it, based on the mainMenuSelected flag.
 * The Closed and MouseLeave handlers read the same flag and the cursor position to restore the
 * logo image and detach the menu again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using AlvaLix.Common;
using AlvaLix.Common.Setup;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Setting;
using AlvaLix.Tools.History;
using AlvaLix.ControlLib;
using AlvaLix.ControlLib.Main;
using AlvaLix.ControlLib.Main.Workspace;
using System.Security.Cryptography;
using AlvaLix.Skin;



namespace AlvaLix.Main
{
    public class JMenuBar : UserControl
    {
        private AlvaLix.Common.MenuItems.MyselfSetupMenuItem myselfSetupMenuItem1;
        private AlvaLix.Common.MenuItems.SystemSetupMenuItem systemSetupMenuItem1;
        private AlvaLix.Common.MenuItems.LogOffMenuItem logOffMenuItem1;
        private AlvaLix.Common.MenuItems.ExitSystemMenuItem exitSystemMenuItem1;

        /// <summary>
        /// Swapped in as the logo's background: shown while the pointer is away and the menu is
        /// closed.
        /// </summary>
        Image mouseLeaveImage = Resource.Properties.Resources.main_logo_leave;//图按钮鼠标按下离开状态
        /// <summary>
        /// Shown while the pointer is over the logo, and kept after the pointer leaves as long as
        /// the menu is open.
        /// </summary>
        Image mouseEnterImage = Resource.Properties.Resources.main_logo_enter;//图按钮鼠标进入状态
        /// <summary>
        /// 主菜单是否已展开
        /// </summary>
        bool mainMenuSelected;
        /// <summary>
        /// 鼠标右键菜单
        /// </summary>
        ContextMenuStrip mainMenu; 

        /// <summary>
        /// Source of the OAServer base address used to build the login URL.
        /// </summary>
        NetSetting netSetting = NetSetting.Instance;

        /// <summary>
        /// Its Tag is set to "1" or "0" by the popup Opened and Closed handlers, recording whether
        /// that popup is showing.
        /// </summary>
        ApplicationPanelFrag applicationPanel;

        public JMenuBar()
        {
            // Must run first, because it creates toolTip1 and contextMenuStrip1, which the next
            // two lines use.
            InitializeComponent();

            toolTip1.SetToolTip(this.mainMenuPictureBox, AppMessage.GetMessage(Resources.ToolTip04));
            // Applies the current language to the context menu items, using the resources stored
            // for this control type.
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, this.contextMenuStrip1, new System.ComponentModel.ComponentResourceManager(this.GetType()));
        }

        private void addressBookToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void customerManageToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void systemSettingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The setup form is shared, so repeated clicks reuse the same window and switch it to
            // the system panel.
            SetupForm setupForm = SetupForm.GetInstance();
            setupForm.ChangePanel(AlvaLix.Common.Setup.SetupForm.SetupFormType.SYS);
            setupForm.Show();
            // Set after Show, so a minimized setup form is brought back to normal size.
            setupForm.WindowState = FormWindowState.Normal;
        }


        private void msgManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageManageForm.Instance.Show();
        }

        private void consoleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string url = ManagerFacade.SystemManager.GetConsoleURL();
            // A null URL shows an error owned by the parent form; otherwise Process.Start hands
            // the URL to the shell's default handler.
            if (url != null)
            {
                Process.Start(url);
            }
            else
            {
                MessageBoxHelper.ShowError(this.ParentForm, AppMessage.GetMessage(Resources.MSG045));
            }
        }

        private void appToolStripMenuItem_Click(object sender, EventArgs e)
        {
         
        }

        private void applicationPopup_Opened(object sender, EventArgs e)
        {
            applicationPanel.Tag = "1";
        }

        private void applicationPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            applicationPanel.Tag = "0";
        }

        private void tsm_modifyPwd_Click(object sender, EventArgs e)
        {
            AlvaLix.Tools.IM.ModifyPasswordForm f = new AlvaLix.Tools.IM.ModifyPasswordForm();
            f.Show();
        }

        private void tsbmiLogOff_Click(object sender, EventArgs e)
        {
            // Closes the hosting form, then starts a new process from this executable's path to
            // relaunch the application.
            this.FindForm().Close();
            // 重新启动应用程序
            Process.Start(Assembly.GetExecutingAssembly().Location);
        }

        private void JMenuBar2_Load(object sender, EventArgs e)
        {
            mainMenu = mainMenuPictureBox.ContextMenuStrip;
            // Detaching here stops WinForms from opening the menu on a right click; MouseDown
            // attaches it again only for a single left click.
            mainMenuPictureBox.ContextMenuStrip = null;
            mainMenuPictureBox.BackgroundImage = mouseLeaveImage;
        }

        //菜单按钮鼠标穿过
        private void mainMenuPictureBox_MouseEnter(object sender, EventArgs e)
        {
            mainMenuPictureBox.BackgroundImage = mouseEnterImage;
        }

        private void mainMenuPictureBox_MouseDown(object sender, MouseEventArgs e)//菜单按钮鼠标按键点击
        {
            // A right click clears any attached menu and does nothing else.
            if (e.Button == MouseButtons.Right)
            {
                this.mainMenuPictureBox.ContextMenuStrip = null;
                return;
            }
            if (mainMenu != null)
            {
                Point p = Point.Empty;
                // Only a single left click computes a position. For example, a logo screen point
                // of (40, 700) gives p = (30, 695); an X below 0 is clamped to 0.
                if (e.Button == MouseButtons.Left && e.Clicks == 1)
                {
                    mainMenuPictureBox.ContextMenuStrip = mainMenu;
                    Point screenPoint = mainMenuPictureBox.PointToScreen(mainMenuPictureBox.Location);
                    p = new Point(screenPoint.X - 10, screenPoint.Y - 5);
                    if (p.X < 0)
                    {
                        p.X = 0;
                    }
                }

                // Reached with no menu attached, for example on a double click after Closed has
                // detached it; nothing is shown.
                if (mainMenuPictureBox.ContextMenuStrip == null)
                {
                    return;
                }
                if (mainMenuSelected)
                {
                    mainMenuPictureBox.ContextMenuStrip.Close();
                }
                else
                {
                    // AboveRight makes the menu grow upward and to the right from p, so it opens
                    // above the bar.
                    mainMenuPictureBox.ContextMenuStrip.Show(p, ToolStripDropDownDirection.AboveRight);
                }
                mainMenuSelected = !mainMenuSelected;
            }

        }

        private void mainMenuPictureBox_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave can fire while the cursor is still inside the logo's bounds; in that case
            // the image is left alone.
            if (mainMenuPictureBox.ClientRectangle.Contains(mainMenuPictureBox.PointToClient(MousePosition)))
            {
                return;
            }
            if (mainMenuSelected)
            {
                mainMenuPictureBox.BackgroundImage = mouseEnterImage;
            }
            else
            {
                mainMenuPictureBox.BackgroundImage = mouseLeaveImage;
            }
        }

        private void contextMenuStrip1_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Resets the image, the attachment and the flag only if the pointer is outside the
            // logo when the menu closes. A close caused by clicking the logo is left for MouseDown
            // to toggle.
            if (mainMenuSelected)
            {
                if (!mainMenuPictureBox.ClientRectangle.Contains(this.PointToClient(MousePosition)))
                {
                    mainMenuPictureBox.BackgroundImage = mouseLeaveImage;
                    mainMenuPictureBox.ContextMenuStrip = null;
                    mainMenuSelected = false;
                }
            }
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)//展开关于窗体菜单
        {
            // Opens a new About form as a modal dialog owned by the parent form.
            DialogFormManager.ShowDialog(new AboutForm(), this.ParentForm);
        }

        #region 成员变量

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox mainMenuPictureBox;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsm_modifyPwd;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem managerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem KIMMenuItem;
        private System.Windows.Forms.ToolStripMenuItem problemMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem rechargeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signMenuItem;
        private System.Windows.Forms.ToolStripMenuItem urlMenuItem;
        private System.Windows.Forms.ToolStripMenuItem OAMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transelateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem serviceMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hardDiskMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemSettingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem msgManagerToolStripMenuItem;


        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The container disposes the context menu and the tooltip, because both were created
            // with it; the tooltip is also disposed directly.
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

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JMenuBar));
            this.panel1 = new System.Windows.Forms.Panel();
            this.mainMenuPictureBox = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.myselfSetupMenuItem1 = new AlvaLix.Common.MenuItems.MyselfSetupMenuItem();
            this.systemSetupMenuItem1 = new AlvaLix.Common.MenuItems.SystemSetupMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.logOffMenuItem1 = new AlvaLix.Common.MenuItems.LogOffMenuItem();
            this.tsm_modifyPwd = new System.Windows.Forms.ToolStripMenuItem();
            this.exitSystemMenuItem1 = new AlvaLix.Common.MenuItems.ExitSystemMenuItem();
            this.managerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.KIMMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.problemMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.urlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OAMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.msgManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rechargeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transelateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hardDiskMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainMenuPictureBox)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.mainMenuPictureBox);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(50, 45);
            this.panel1.TabIndex = 0;
            // 
            // mainMenuPictureBox
            // 
            this.mainMenuPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.mainMenuPictureBox.BackColor = System.Drawing.Color.Transparent;
            this.mainMenuPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mainMenuPictureBox.BackgroundImage")));
            this.mainMenuPictureBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.mainMenuPictureBox.ContextMenuStrip = this.contextMenuStrip1;
            this.mainMenuPictureBox.ErrorImage = ((System.Drawing.Image)(resources.GetObject("mainMenuPictureBox.ErrorImage")));
            this.mainMenuPictureBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("mainMenuPictureBox.InitialImage")));
            this.mainMenuPictureBox.Location = new System.Drawing.Point(6, 3);
            this.mainMenuPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.mainMenuPictureBox.Name = "mainMenuPictureBox";
            this.mainMenuPictureBox.Size = new System.Drawing.Size(38, 38);
            this.mainMenuPictureBox.TabIndex = 2;
            this.mainMenuPictureBox.TabStop = false;
            this.mainMenuPictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mainMenuPictureBox_MouseDown);
            this.mainMenuPictureBox.MouseEnter += new System.EventHandler(this.mainMenuPictureBox_MouseEnter);
            this.mainMenuPictureBox.MouseLeave += new System.EventHandler(this.mainMenuPictureBox_MouseLeave);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myselfSetupMenuItem1,
            this.systemSetupMenuItem1,
            this.helpMenuItem,
            this.toolStripSeparator1,
            this.logOffMenuItem1,
            this.tsm_modifyPwd,
            this.exitSystemMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(155, 142);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Closed);
            // 
            // myselfSetupMenuItem1
            // 
            this.myselfSetupMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("myselfSetupMenuItem1.Image")));
            this.myselfSetupMenuItem1.Name = "myselfSetupMenuItem1";
            this.myselfSetupMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.myselfSetupMenuItem1.Text = "个人设置(&P)...";
            // 
            // systemSetupMenuItem1
            // 
            this.systemSetupMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("systemSetupMenuItem1.Image")));
            this.systemSetupMenuItem1.Name = "systemSetupMenuItem1";
            this.systemSetupMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.systemSetupMenuItem1.Text = "系统设置(&S)...";
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutMenuItem});
            this.helpMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpMenuItem.Image")));
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(154, 22);
            this.helpMenuItem.Text = "帮助";
            this.helpMenuItem.Click += new System.EventHandler(this.helpMenuItem_Click);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutMenuItem.Image")));
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Size = new System.Drawing.Size(130, 22);
            this.aboutMenuItem.Text = "关于(&A)...";
            this.aboutMenuItem.Click += new System.EventHandler(this.aboutMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(151, 6);
            // 
            // logOffMenuItem1
            // 
            this.logOffMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("logOffMenuItem1.Image")));
            this.logOffMenuItem1.Name = "logOffMenuItem1";
            this.logOffMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.logOffMenuItem1.Text = "更改用户(&C)...";
            // 
            // tsm_modifyPwd
            // 
            this.tsm_modifyPwd.Image = ((System.Drawing.Image)(resources.GetObject("tsm_modifyPwd.Image")));
            this.tsm_modifyPwd.Name = "tsm_modifyPwd";
            this.tsm_modifyPwd.Size = new System.Drawing.Size(154, 22);
            this.tsm_modifyPwd.Text = "修改密码...";
            this.tsm_modifyPwd.Click += new System.EventHandler(this.tsm_modifyPwd_Click);
            // 
            // exitSystemMenuItem1
            // 
            this.exitSystemMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("exitSystemMenuItem1.Image")));
            this.exitSystemMenuItem1.Name = "exitSystemMenuItem1";
            this.exitSystemMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.exitSystemMenuItem1.Text = "退出";
            // 
            // managerMenuItem
            // 
            this.managerMenuItem.Name = "managerMenuItem";
            this.managerMenuItem.Size = new System.Drawing.Size(130, 22);
            this.managerMenuItem.Text = "单位管理员";
            // 
            // KIMMenuItem
            // 
            this.KIMMenuItem.Name = "KIMMenuItem";
            this.KIMMenuItem.Size = new System.Drawing.Size(130, 22);
            this.KIMMenuItem.Text = "客服";
            // 
            // problemMenuItem3
            // 
            this.problemMenuItem3.Name = "problemMenuItem3";
            this.problemMenuItem3.Size = new System.Drawing.Size(130, 22);
            this.problemMenuItem3.Text = "反馈问题";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.menuStrip1);
            this.panel2.Location = new System.Drawing.Point(52, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(262, 45);
            this.panel2.TabIndex = 1;
            // 
            // menuStrip1
            // 
            this.menuStrip1.AutoSize = false;
            this.menuStrip1.BackColor = System.Drawing.Color.Transparent;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.urlMenuItem,
            this.OAMenuItem,
            this.systemSettingToolStripMenuItem,
            this.msgManagerToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 17);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(262, 22);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // urlMenuItem
            // 
            this.urlMenuItem.AutoToolTip = true;
            this.urlMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.urlMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("urlMenuItem.Image")));
            this.urlMenuItem.Name = "urlMenuItem";
            this.urlMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.urlMenuItem.Size = new System.Drawing.Size(24, 20);
            this.urlMenuItem.ToolTipText = "办公OA";
            this.urlMenuItem.Click += new System.EventHandler(this.OAMenuItem_Click);
            // 
            // OAMenuItem
            // 
            this.OAMenuItem.AutoToolTip = true;
            this.OAMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.OAMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("OAMenuItem.Image")));
            this.OAMenuItem.Name = "OAMenuItem";
            this.OAMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.OAMenuItem.Size = new System.Drawing.Size(24, 20);
            this.OAMenuItem.ToolTipText = "群发文件";
            this.OAMenuItem.Click += new System.EventHandler(this.SendBulkFileStripMenuItem_Click);
            // 
            // systemSettingToolStripMenuItem
            // 
            this.systemSettingToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.systemSettingToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("systemSettingToolStripMenuItem.Image")));
            this.systemSettingToolStripMenuItem.Name = "systemSettingToolStripMenuItem";
            this.systemSettingToolStripMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.systemSettingToolStripMenuItem.Size = new System.Drawing.Size(24, 20);
            this.systemSettingToolStripMenuItem.ToolTipText = "系统设置";
            this.systemSettingToolStripMenuItem.Click += new System.EventHandler(this.systemSettingToolStripMenuItem_Click_2);
            // 
            // msgManagerToolStripMenuItem
            // 
            this.msgManagerToolStripMenuItem.AutoToolTip = true;
            this.msgManagerToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.msgManagerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("msgManagerToolStripMenuItem.Image")));
            this.msgManagerToolStripMenuItem.Name = "msgManagerToolStripMenuItem";
            this.msgManagerToolStripMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.msgManagerToolStripMenuItem.Size = new System.Drawing.Size(24, 20);
            this.msgManagerToolStripMenuItem.ToolTipText = "通讯记录";
            this.msgManagerToolStripMenuItem.Click += new System.EventHandler(this.msgManagerToolStripMenuItem_Click_1);
            // 
            // rechargeMenuItem
            // 
            this.rechargeMenuItem.AutoToolTip = true;
            this.rechargeMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rechargeMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("rechargeMenuItem.Image")));
            this.rechargeMenuItem.Name = "rechargeMenuItem";
            this.rechargeMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.rechargeMenuItem.Size = new System.Drawing.Size(24, 22);
            this.rechargeMenuItem.ToolTipText = "在线充值";
            this.rechargeMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // signMenuItem
            // 
            this.signMenuItem.AutoToolTip = true;
            this.signMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.signMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("signMenuItem.Image")));
            this.signMenuItem.Name = "signMenuItem";
            this.signMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.signMenuItem.Size = new System.Drawing.Size(24, 22);
            this.signMenuItem.ToolTipText = "电子便签";
            this.signMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // transelateMenuItem
            // 
            this.transelateMenuItem.AutoToolTip = true;
            this.transelateMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.transelateMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("transelateMenuItem.Image")));
            this.transelateMenuItem.Name = "transelateMenuItem";
            this.transelateMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.transelateMenuItem.Size = new System.Drawing.Size(24, 22);
            this.transelateMenuItem.ToolTipText = "在线翻译";
            this.transelateMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // serviceMenuItem
            // 
            this.serviceMenuItem.AutoToolTip = true;
            this.serviceMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.serviceMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("serviceMenuItem.Image")));
            this.serviceMenuItem.Name = "serviceMenuItem";
            this.serviceMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.serviceMenuItem.Size = new System.Drawing.Size(24, 22);
            this.serviceMenuItem.ToolTipText = "网站客服";
            this.serviceMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // hardDiskMenuItem
            // 
            this.hardDiskMenuItem.AutoToolTip = true;
            this.hardDiskMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hardDiskMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("hardDiskMenuItem.Image")));
            this.hardDiskMenuItem.Name = "hardDiskMenuItem";
            this.hardDiskMenuItem.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.hardDiskMenuItem.Size = new System.Drawing.Size(24, 22);
            this.hardDiskMenuItem.ToolTipText = "网络硬盘";
            this.hardDiskMenuItem.Click += new System.EventHandler(this.MenuItem_Click);
            // 
            // JMenuBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Name = "JMenuBar";
            this.Size = new System.Drawing.Size(314, 45);
            this.Load += new System.EventHandler(this.JMenuBar2_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainMenuPictureBox)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion

        #endregion

        private void systemSettingToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            SetupForm setupForm = SetupForm.GetInstance();
            setupForm.ChangePanel(AlvaLix.Common.Setup.SetupForm.SetupFormType.SYS);
            setupForm.Show();
            setupForm.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Wired to the toolbar's system-setting icon; it opens the shared setup form on the system
        /// panel.
        /// </summary>
        private void systemSettingToolStripMenuItem_Click_2(object sender, EventArgs e)
        {
            SetupForm setupForm = SetupForm.GetInstance();
            setupForm.ChangePanel(AlvaLix.Common.Setup.SetupForm.SetupFormType.SYS);
            setupForm.Show();
            setupForm.WindowState = FormWindowState.Normal;
        }

        private void msgManagerToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Wired to the toolbar's communication-records icon; it shows the shared message
            // manager form.
            MessageManageForm.Instance.Show();
        }

        #region  方法
        /// <summary>
        /// 帮助菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Base64编码，按指定的字符编码取得字节
        /// </summary>
        /// <param name="code_type">字符编码名称</param>
        /// <param name="code">明文</param>
        /// <returns>密文</returns>
        public string EncodeBase64(string code_type, string code)
        {
            string encode = "";
            // The encoding is looked up outside the try block, so an unknown encoding name throws
            // to the caller instead of falling back.
            byte[] bytes = Encoding.GetEncoding(code_type).GetBytes(code);
            try
            {
                // For example, "abc" in utf-8 gives the bytes 61 62 63, which encode to "YWJj".
                encode = Convert.ToBase64String(bytes);
            }
            catch
            {
                // If the conversion fails, the plain input is returned unchanged.
                encode = code;
            }
            return encode;
        }

        /// <summary>
        /// 打开OA系统
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OAMenuItem_Click(object sender, EventArgs e)
        {
            // Wired to the urlMenuItem icon. OAServer is joined directly to the path, so it must
            // end with a slash for the URL to form correctly.
            String URL = netSetting.OAServer;
            // The user name and the Base64 form of the password are each escaped, so characters
            // such as '+', '/' and '=' survive in the query string.
            String url = URL + "public/lark_login.jsp?userName=" + Uri.EscapeDataString((SessionManager.Instance.Account).UserName) + "&pwd=" + Uri.EscapeDataString(EncodeBase64("utf-8", SessionManager.Instance.Account.Password));
            Process p = new Process();
            // Always launches Internet Explorer with the URL as its argument, rather than the
            // default browser.
            p.StartInfo.FileName = "iexplore.exe";
            p.StartInfo.Arguments = url;
            p.Start();
        }


        private void MenuItem_Click(object sender, EventArgs e)
        {
            // Shared by the recharge, sign, translate, service and hard-disk icons; it ignores the
            // sender and opens a new service form as a modal dialog each time.
            OpenServiceForm openServiceForm = new OpenServiceForm();
            DialogFormManager.ShowDialog(openServiceForm);
        }
        #endregion

        private void SendBulkFileStripMenuItem_Click(object sender, EventArgs e)
        {
            // Wired to the OAMenuItem icon, whose tooltip is the bulk-file one; it shows the
            // single shared status form.
            FormUtil.ShowSingletonForm(AlvaLix.ControlLib.Tools.IM.SendBulkFileStatusForm.Instance);
        }
    }
}
