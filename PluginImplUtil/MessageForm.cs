/*
 * Pop-up, top-most notice window that lists messages or shows a web page, then asks to be closed
 * after a timeout. Each constructor sets the timeout, logo visibility and optionally the source
 * and position. Load starts a System.Timers.Timer bound to the form. When the timer fires and the
 * user has not kept the window, the CloseMessageBox event is raised, and the subscriber decides
 * whether to close. The remain flag is shared by the timer, the closing handler and WndProc. Once
 * the user grabs the window or moves the mouse over it during the fade-out, remain becomes true,
 * and the window stops closing itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Timers;

using SyviZo.Interface;
using SyviZo.Engine;
using PluginImplUtil.Properties;

namespace PluginImplUtil
{
    /// <summary>
    /// 消息提示窗口
    /// </summary>
    public class MessageForm : Form, IMessage
    {
        #region 窗口组件
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 清除所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(294, 156);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(80, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(214, 156);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(80, 156);
            this.panel2.TabIndex = 0;
            // 
            // MessageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 156);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "MessageForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "来自 可信通 的消息";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageForm_FormClosing);
            this.Load += new System.EventHandler(this.MessageForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// 当消息将要关闭时发生
        /// </summary>
        public event ElapsedEventHandler CloseMessageBox;
        /// <summary>
        /// 消息将要关闭时发生
        /// </summary>
        /// <param name="e">事件参数</param>
        private void OnClosing(ElapsedEventArgs e)
        {
            // The timer is stopped before subscribers run, so CloseMessageBox is raised at most
            // once per start of the timer.
            timer.Stop();
            // The form does not close itself here; whoever handles CloseMessageBox must do it, and
            // if nobody subscribes the window simply stays open.
            if (CloseMessageBox != null)
                CloseMessageBox(this, e);
        }
        private Panel panel1;
        private Panel panel3;
        private Panel panel2;
        /// <summary>
        /// 超时时间，单位秒
        /// </summary>
        private int timeout;
        /// <summary>
        /// 鼠标是否在窗口上
        /// </summary>
        private bool remain;
        /// <summary>
        /// 计时器
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// 提示工具
        /// </summary>
        private ToolTip tip;
        /// <summary>
        /// logo
        /// </summary>
        private Image logo = Resources.logo.ToBitmap();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="noneLogo">是否没有Logo</param>
        /// <param name="timeout">超时时间，单位秒</param>
        public MessageForm(bool noneLogo = false, int timeout = 10)
        {
            InitializeComponent();
            //允许跨线程访问
            CheckForIllegalCrossThreadCalls = false;
            // The ToolTip is shared by all message labels and is disposed in the closing handler.
            tip = new ToolTip();
            // This writes the field directly, not the From property, so the title keeps its
            // designer text, whereas the constructors that take a source set From and rebuild the
            // title.
            from = Common.GetConfigValue("_DefaultMessageSource") ?? "可信通";
            // Width 0 collapses the docked-left logo panel so the message panel fills the window;
            // NoneLogo reads the same width back.
            if (noneLogo) this.panel2.Width = 0;
            this.timeout = timeout;
            // The interval is in milliseconds, so the default timeout of 10 seconds gives 10 *
            // 1000 = 10000 ms.
            timer = new System.Timers.Timer(1000 * timeout);
            // The timer is only created here; it starts in MessageForm_Load, so the countdown
            // begins when the form is shown, not when it is built.
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        /// <summary>
        /// 构造函数
        /// <para>指定窗口位置的构造函数</para>
        /// </summary>
        /// <param name="position">窗口位置</param>
        /// <param name="noneLogo">是否没有Logo</param>
        /// <param name="timeout">超时时间，单位秒</param>
        public MessageForm(Point position, bool noneLogo = false, int timeout = 10)
        {
            InitializeComponent();
            //允许跨线程访问
            CheckForIllegalCrossThreadCalls = false;
            tip = new ToolTip();
            from = Common.GetConfigValue("_DefaultMessageSource") ?? "可信通";
            // StartPosition is Manual in InitializeComponent, so this Location is used as given.
            this.Location = position;
            if (noneLogo) this.panel2.Width = 0;
            this.timeout = timeout;
            timer = new System.Timers.Timer(1000 * timeout);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="from">来自</param>
        /// <param name="noneLogo">是否没有Logo</param>
        /// <param name="timeout">超时时间，单位秒</param>
        public MessageForm(string from, bool noneLogo = false, int timeout = 10)
        {
            InitializeComponent();
            //允许跨线程访问
            CheckForIllegalCrossThreadCalls = false;
            tip = new ToolTip();
            // Going through the From property also sets the caption, e.g. a source "Mail" gives
            // the title "来自 Mail 的消息".
            this.From = from;
            if (noneLogo) this.panel2.Width = 0;
            this.timeout = timeout;
            timer = new System.Timers.Timer(1000 * timeout);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }
        /// <summary>
        /// 构造函数
        /// <para>指定窗口位置的构造函数</para>
        /// </summary>
        /// <param name="from">来自</param>
        /// <param name="position">窗口位置</param>
        /// <param name="noneLogo">是否没有Logo</param>
        /// <param name="timeout">超时时间，单位秒</param>
        public MessageForm(string from, Point position, bool noneLogo = false, int timeout = 10)
        {
            InitializeComponent();
            //允许跨线程访问
            CheckForIllegalCrossThreadCalls = false;
            tip = new ToolTip();
            this.From = from;
            this.Location = position;
            if (noneLogo) this.panel2.Width = 0;
            this.timeout = timeout;
            timer = new System.Timers.Timer(1000 * timeout);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
        }

        /// <summary>
        /// 获取或设置信息面板
        /// </summary>
        protected internal Panel InfoPanel
        {
            // Derived or internal code can replace or fill the panel in which LoadMessages and the
            // web view place their content.
            get { return panel3; }
            set { panel3 = value; }
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Once remain is true, each tick does nothing, so the window waits for the user to
            // close it.
            if (!remain)
                OnClosing(e);
        }

        /// <summary>
        /// 获取或设置是否没有Logo
        /// </summary>
        public bool NoneLogo
        {
            // Logo visibility has no separate flag; it is inferred from the logo panel's width,
            // which the setter switches between 0 and 80.
            get
            { return panel2.Width == 0; }
            set
            {
                if (value) panel2.Width = 0;
                else panel2.Width = 80;
            }
        }
        /// <summary>
        /// 来自
        /// </summary>
        private string from;
        /// <summary>
        /// 获取或设置来自
        /// </summary>
        public string From
        {
            get { return from; }
            // The caption is rebuilt on every set, so the window title always matches the current
            // source.
            set { from = value; this.Text = "来自 " + from + " 的消息"; }
        }

        /// <summary>
        /// 获取或设置Logo
        /// </summary>
        public virtual Image Logo
        {
            get { return logo; }
            set
            {
                // The field initializer loads a logo from resources, but it only appears on screen
                // after this setter runs.
                logo = value;
                if (logo == null)
                {
                    // A null logo collapses the logo panel instead of showing an empty picture.
                    NoneLogo = true;
                }
                else
                {
                    NoneLogo = false;
                    // Each non-null set adds another docked PictureBox to panel2 rather than
                    // reusing one.
                    PictureBox pb = new PictureBox();
                    panel2.Controls.Add(pb);
                    pb.Dock = DockStyle.Fill;
                    pb.SizeMode = PictureBoxSizeMode.Zoom;
                    try
                    {
                        if (pb.Image != null)
                        {
                            pb.Image.Dispose();
                            pb.Image = null;
                        }
                        pb.Image = logo;
                    }
                    catch { }
                }
            }
        }
        /// <summary>
        /// 加载消息
        /// </summary>
        /// <param name="messages">消息列表</param>
        public virtual void LoadMessages(List<IMessageModel> messages, bool isWeb = false)
        {
            // In web mode only the first message's Uri is shown, in panel3, and an empty list
            // shows nothing.
            if (isWeb)
            {
                if (messages.Count > 0)
                {
                    ThreadWebBrowser(messages[0].ActionInfo.Uri);
                }
            }
            else
            {
                // Rows are stacked 20 pixels apart starting at 5, so messages land at y = 5, 25,
                // 45 and so on; the panel scrolls when they overflow.
                int y = 5;
                foreach (IMessageModel m in messages)
                {
                    Label lab = null;
                    // A message with a non-empty Uri becomes a clickable link; the rest become
                    // plain labels. Either way m.ActionInfo must not be null.
                    if (!string.IsNullOrEmpty(m.ActionInfo.Uri))
                    {
                        LinkLabel ll = new LinkLabel();
                        ll.Text = m.Tilte;
                        ll.ForeColor = Color.FromArgb(128, 128, 255);
                        // The link area covers the whole title, so clicking anywhere on the text
                        // triggers ll_LinkClicked.
                        ll.LinkArea = new LinkArea(0, ll.Text.Length);
                        if (ll.Links.Count == 0)
                            ll.Links.Add(new LinkLabel.Link(0, ll.Text.Length));
                        // Only MessageModel instances carry importance and a description; other
                        // IMessageModel types get the default font and no tooltip.
                        if (m is MessageModel)
                        {
                            MessageModel mm = m as MessageModel;
                            if (mm.IsImportant) ll.Font = new Font("宋体", 9, FontStyle.Bold);
                            else ll.Font = new Font("宋体", 9, FontStyle.Regular);
                            ll.Links[0].Description = mm.Description;
                            tip.SetToolTip(ll, mm.Description);
                        }

                        // The ActionInfo travels with the link so the click handler can start it
                        // without looking the message up again.
                        ll.Links[0].LinkData = m.ActionInfo;
                        ll.LinkClicked += new LinkLabelLinkClickedEventHandler(ll_LinkClicked);
                        lab = ll;
                    }
                    else
                    {
                        lab = new Label();
                        lab.ForeColor = Color.DarkCyan;
                        if (m is MessageModel)
                        {
                            MessageModel mm = m as MessageModel;
                            if (mm.IsImportant) lab.Font = new Font("宋体", 9, FontStyle.Bold);
                            else lab.Font = new Font("宋体", 9, FontStyle.Regular);
                            tip.SetToolTip(lab, mm.Description);
                        }
                    }
                    lab.AutoSize = true;
                    lab.Text = m.Tilte;
                    lab.Location = new Point(5, y);
                    this.panel3.Controls.Add(lab);
                    y = y + 20;
                }
            }
        }
        void ll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only left clicks act; any error while starting the target is shown in a message box
            // instead of escaping the event handler.
            if (e.Button == MouseButtons.Left)
            {
                try
                {
                    object m = e.Link.LinkData;
                    if (m is ActionInfo)
                    {
                        ActionInfo ai = m as ActionInfo;
                        // This mirrors ApplicationClass.Execute: file targets are checked for
                        // existence first, but a missing file is reported in a message box rather
                        // than thrown.
                        if (ai.IsFile)
                        {
                            if (File.Exists(ai.Uri))
                            {
                                System.Diagnostics.Process.Start(ai.Uri, ai.Arguments);
                            }
                            else
                            {
                                MessageBox.Show("[" + ai.Uri + "]文件不存在！");
                            }
                        }
                        else
                        {
                            System.Diagnostics.Process.Start(ai.Uri, ai.Arguments);
                        }
                    }
                    else if (m is IActionInfo)
                    {
                        IActionInfo ai = m as IActionInfo;
                        System.Diagnostics.Process.Start(ai.Uri);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        #region IMessage 成员

        /// <summary>
        /// 获取或设置插件名称
        /// </summary>
        public string PluginName
        {
            get { return pluginName; }
            set { pluginName = value; }
        }
        /// <summary>
        /// Defaults to "MessageForm" until a plugin loader sets its own name.
        /// </summary>
        private string pluginName = "MessageForm";

        private void MessageForm_Load(object sender, EventArgs e)
        {
            // With SynchronizingObject set to the form, Elapsed runs on the UI thread, so
            // timer_Elapsed and the CloseMessageBox handlers can touch controls.
            timer.SynchronizingObject = this;
            timer.Start();
        }

        private string typeFullName;
        /// <summary>
        /// 获取或设置插件类型全称
        /// </summary>
        public string TypeFullName
        {
            get { return typeFullName; }
            set { typeFullName = value; }
        }

        private string pluginKey;
        /// <summary>
        /// 获取或设置插件Key
        /// </summary>
        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }

        /// <summary>
        /// 创建
        /// </summary>
        public void Build()
        {
        }
        private string messageName;
        /// <summary>
        /// 获取或设置消息名
        /// </summary>
        public string MessageName
        {
            get { return messageName; }
            set { messageName = value; }
        }
        #endregion

        private void MessageForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The fade only runs for a user-initiated close while the window is not kept; closes
            // for other reasons, or after remain is set, go through at once.
            if (!remain && e.CloseReason == CloseReason.UserClosing)
            {
                // Twenty steps of 0.05 opacity with 100 ms sleeps fade the window out over about
                // two seconds, and DoEvents keeps it repainting in between.
                for (int i = 0; i < 20; i++)
                {
                    if (this.Opacity > 0) this.Opacity -= 0.05;
                    this.Refresh();
                    Application.DoEvents();
                    Thread.Sleep(100);
                    // If the cursor is over the window during the fade, it is restored, kept open
                    // for good and the close is cancelled.
                    if (this.DesktopBounds.Contains(Cursor.Position))
                    {
                        Opacity = 1;
                        remain = true;
                        e.Cancel = true;
                        break;
                    }
                }
            }
            // The timer and tooltip are disposed only when the form really closes, so a cancelled
            // close can still use them.
            if (!e.Cancel) { timer.Dispose(); tip.Dispose(); }
        }
        
        private void ThreadWebBrowser(string url)
        {
            // The page is loaded through WebSTAThread, which is handed panel3 and the URL.
            WebSTAThread thred = new WebSTAThread(panel3);
            thred.StartSTAThread(url);
        }

        protected override void WndProc(ref Message msg)
        {
            // A message with code 0xA1 and WParam 2 marks the window as kept, so the timer will no
            // longer ask for it to close; the message is still passed on to the base handler.
            if (2 == (int)msg.WParam)
            {
                if (msg.Msg == 0xA1)
                {
                    remain = true;
                }
            }
            base.WndProc(ref msg);
        }
    }
}
