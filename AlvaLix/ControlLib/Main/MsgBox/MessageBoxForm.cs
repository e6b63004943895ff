/*
 * A message window reached through a static Instance property shows one of three panes (recent,
 * notice, request) below a row of tab buttons, with the recent tab's label carrying the unread
 * count. The constructor builds the layout, labels the buttons and subscribes to the shared unread
 * queue. It then opens the recent pane. Each tab click swaps a pane control into the content panel
 * through ShowUserContrl and marks its button as the selected one. Queue events from any thread
 * are posted to the UI thread before relabelling, and closing the form disposes it and clears the
 * static field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Resource;
using AlvaLix.Common;
using AlvaLix.WinFormControl;
using AlvaLix.Skin;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.ControlLib.Main.MsgBox
{
    public class MessageBoxForm : NormalFormBase
    {
        /// <summary>
        /// Holds each pane control that ShowUserContrl has created for this form; Controls.Clear
        /// takes panes off screen but leaves them in this list.
        /// </summary>
        List<MsgBoxUserCtrlBase> userCtrls = null;
        private static MessageBoxForm instance;
        private IContainer components = null;
        private Panel panelTop;
        private Panel managerPanel;
        private ButtonTab btnRecent;
        private ButtonTab btnNotice;
        private ButtonTab btnRequest;
        /// <summary>
        /// Recreated when the previous form was disposed, so reopening after close gives a fresh
        /// window.
        /// </summary>
        public static MessageBoxForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new MessageBoxForm();
                }
                return instance;
            }
        }
        public MessageBoxForm()
        {
            InitializeComponent();
            // Replaces the designer's placeholder title with the signed-in user's name followed by
            // a resource string.
            this.Text = Services.ManagerFacade.SessionManager.Myself.Name + " - " + Resource.Properties.Resources.Title19;
            // Must run after InitializeComponent, because the three buttons whose text it sets are
            // created there.
            this.SetLabelText();
            // Subscribed to a shared static queue; Dispose unsubscribes, so a closed form is never
            // called back.
            UnreadMessageQueue.All.ListChanged += new LisChangedEventHandler<UnreadMessageQueue>(All_ListChanged);
            userCtrls = new List<MsgBoxUserCtrlBase>();
            // Opens on the recent tab so the panel is never empty on first show.
            btnRecent_Click(null, EventArgs.Empty);
        }
        #region 按钮点击，显示内容

        private void SetLabelText()
        {
            // Labels are reread from resources on each call, so every relabel after a queue change
            // also restores the notice and request texts.
            string tmpStr=Resource.Properties.Resources.Title20;
            // Count is appended only when non-zero, e.g. three unread items show "Title20(3)".
            this.btnRecent.Texts = UnreadMessageQueue.All.Count == 0 ? tmpStr : tmpStr + "(" + UnreadMessageQueue.All.Count + ")";
            this.btnNotice.Texts = Resource.Properties.Resources.Title22;
            this.btnRequest.Texts = Resource.Properties.Resources.Title21;
        }

        void All_ListChanged(object sender, Entities.Impl.Base.ListChangedEventArgs<UnreadMessageQueue> e)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke does not wait, so queue changes on other threads never block on the
                // UI thread.
                this.BeginInvoke(new LisChangedEventHandler<UnreadMessageQueue>(All_ListChanged), new object[] { sender, e});
                return;
            }
            // Only additions and removals change the count, so other change types skip the
            // relabel.
            if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemAdded || e.ListChangedType == System.ComponentModel.ListChangedType.ItemDeleted)
            {
                this.SetLabelText();
            }
        }

        #endregion

        #region Click
        private void btnRecent_Click(object sender, EventArgs e)
        {
            this.ShowUserContrl<RecentUserControl>();
            this.SetButtonStatus(btnRecent);
        }

        private void btnRequest_Click(object sender, EventArgs e)
        {
            this.ShowUserContrl<RequestUserControl>();
            this.SetButtonStatus(btnRequest);
        }

        private void btnNotice_Click(object sender, EventArgs e)
        {
            this.ShowUserContrl<NoticeUserControl>();
            this.SetButtonStatus(btnNotice);
        }

        private void SetButtonStatus(AlvaLix.Common.Labels.TabLabel tl)
        {
            this.btnRecent.Selected = false;
            this.btnRequest.Selected = false;
            this.btnNotice.Selected = false;
            tl.Selected = true;
        }
        /// <summary>
        /// All three flags are cleared before the chosen one is set, so exactly one of the three
        /// tabs shows as selected.
        /// </summary>
        private void SetButtonStatus(ButtonTab tl)
        {
            this.btnRecent.Selected = false;
            this.btnRequest.Selected = false;
            this.btnNotice.Selected = false;
            tl.Selected = true;
        }
        #endregion

        #region 右侧内容
        private T ShowUserContrl<T>() where T : MsgBoxUserCtrlBase, new()
        {
            // Clearing first leaves the panel holding only the pane added below.
            this.managerPanel.Controls.Clear();
            T userCtrl = null;
            // userCtrl is still null here, so the cache lookup branch is taken only if the list
            // holds null; otherwise a new control is created on every tab switch and added to
            // userCtrls.
            if (userCtrls.Contains(userCtrl))
            {
                userCtrl = userCtrls.OfType<T>().SingleOrDefault();
            }
            else
            {
                userCtrl = new T();
                userCtrl.Dock = DockStyle.Fill;
                userCtrls.Add(userCtrl);
            }
            // Applied on every show so the control picks up the current language even when reused.
            LanguageManager.SetLanguage(LanguageManager.CurrentLanguage, userCtrl);
             this.managerPanel.Controls.Add(userCtrl);

             return userCtrl;
        }
        #endregion

        private void MessageBoxForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The static field is cleared so Instance builds a new form next time instead of
            // returning this one.
            if (instance != null)
            {
                // Dispose runs Dispose(true), which removes the queue handler. Nulling the field
                // afterwards makes the next Instance call build a new form rather than check a
                // disposed one.
                instance.Dispose();
                instance = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in the shown code, so this branch only matters if
            // designer components are added later.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // Removes the handler added in the constructor. This runs only on disposing so the
                // shared queue stops holding a reference to this form.
                UnreadMessageQueue.All.ListChanged -= All_ListChanged;
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Lays out panelTop with the three tab buttons and managerPanel, which is anchored on all
        /// sides so the pane grows with the window. The button texts and title set here are
        /// overwritten in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageBoxForm));
            this.panelTop = new Panel();
            this.btnNotice = new ButtonTab();
            this.btnRequest = new ButtonTab();
            this.btnRecent = new ButtonTab();
            this.managerPanel = new Panel();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            this.panelTop.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.panelTop.BackColor = Color.Transparent;
            this.panelTop.BackgroundImageLayout = ImageLayout.Stretch;
            this.panelTop.Controls.Add(this.btnNotice);
            this.panelTop.Controls.Add(this.btnRequest);
            this.panelTop.Controls.Add(this.btnRecent);
            this.panelTop.Location = new Point(6, 37);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new Size(499, 31);
            this.panelTop.TabIndex = 39;
            this.btnNotice.BackColor = Color.Transparent;
            this.btnNotice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNotice.BackgroundImage")));
            this.btnNotice.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnNotice.Location = new Point(143, 7);
            this.btnNotice.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btnNotice.MouseEnterImg")));
            this.btnNotice.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btnNotice.MouseLeaveImg")));
            this.btnNotice.Name = "btnNotice";
            this.btnNotice.Selected = false;
            this.btnNotice.SelectImg = ((System.Drawing.Image)(resources.GetObject("btnNotice.SelectImg")));
            this.btnNotice.Size = new Size(55, 25);
            this.btnNotice.TabIndex = 4;
            this.btnNotice.TextLocation = new Point(13, 5);
            this.btnNotice.Texts = "通知";
            this.btnNotice.TextVisible = true;
            this.btnNotice.ButtonClick += new EventHandler(this.btnNotice_Click);
            this.btnRequest.BackColor = Color.Transparent;
            this.btnRequest.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRequest.BackgroundImage")));
            this.btnRequest.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRequest.Location = new Point(77, 7);
            this.btnRequest.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btnRequest.MouseEnterImg")));
            this.btnRequest.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btnRequest.MouseLeaveImg")));
            this.btnRequest.Name = "btnRequest";
            this.btnRequest.Selected = false;
            this.btnRequest.SelectImg = ((System.Drawing.Image)(resources.GetObject("btnRequest.SelectImg")));
            this.btnRequest.Size = new Size(55, 25);
            this.btnRequest.TabIndex = 3;
            this.btnRequest.TextLocation = new Point(13, 5);
            this.btnRequest.Texts = "请求";
            this.btnRequest.TextVisible = true;
            this.btnRequest.ButtonClick += new EventHandler(this.btnRequest_Click);
            this.btnRecent.BackColor = Color.Transparent;
            this.btnRecent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnRecent.BackgroundImage")));
            this.btnRecent.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRecent.Location = new Point(11, 7);
            this.btnRecent.MouseEnterImg = ((System.Drawing.Image)(resources.GetObject("btnRecent.MouseEnterImg")));
            this.btnRecent.MouseLeaveImg = ((System.Drawing.Image)(resources.GetObject("btnRecent.MouseLeaveImg")));
            this.btnRecent.Name = "btnRecent";
            this.btnRecent.Selected = false;
            this.btnRecent.SelectImg = ((System.Drawing.Image)(resources.GetObject("btnRecent.SelectImg")));
            this.btnRecent.Size = new Size(55, 25);
            this.btnRecent.TabIndex = 2;
            this.btnRecent.TextLocation = new Point(13, 5);
            this.btnRecent.Texts = "最近";
            this.btnRecent.TextVisible = true;
            this.btnRecent.ButtonClick += new EventHandler(this.btnRecent_Click);
            this.managerPanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.managerPanel.BackColor = Color.Transparent;
            this.managerPanel.Location = new Point(6, 69);
            this.managerPanel.Name = "managerPanel";
            this.managerPanel.Size = new Size(497, 342);
            this.managerPanel.TabIndex = 40;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(510, 420);
            this.Controls.Add(this.managerPanel);
            this.Controls.Add(this.panelTop);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(510, 420);
            this.Name = "MessageBoxForm";
            this.Text = "示例用户 - 消息盒子";
            this.FormClosed += new FormClosedEventHandler(this.MessageBoxForm_FormClosed);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.managerPanel, 0);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
