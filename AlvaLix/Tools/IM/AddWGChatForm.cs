/*
 * A two-page wizard window that gathers a work group's details and members, then creates the group
 * as a chat room on the XMPP server. The pages sit in setupPages and are shown one at a time in
 * panelContent, chosen by currentPanelIdx. Moving forward runs the current page's Excute, and the
 * WorkGroup it produces is shared by the form and handed to the next page. On create, the form
 * joins and reserves the room, then registers the group and submits its name and introduction.
 * After that it invites members, adds the current user as owner and sets the announcement, each
 * step waiting on the previous server reply.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using agsXMPP.protocol.x.muc;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.Tools.IM.Control.Group.Setup;

namespace AlvaLix.Tools.IM
{
    public class AddWGChatForm : BottomBarFormBase
    {
        #region Declare
        private System.ComponentModel.IContainer components = null;
        private AlvaLix.Skin.ButtonBase btnNext;
        private AlvaLix.Skin.ButtonBase btnCancel;
        private Panel panelContent;
        private AlvaLix.Skin.ButtonBase btnPrev;
        private AlvaLix.Skin.ButtonBase btnCreate;

        /// <summary>
        /// 设置页面列表
        /// </summary>
        private List<WGSetupPageBase> setupPages = new List<WGSetupPageBase>();

        /// <summary>
        /// 创建工作组主窗口实例
        /// </summary>
        private static AddWGChatForm instance;

        /// <summary>
        /// 工作组
        /// </summary>
        private IWorkGroup workGroup;

        /// <summary>
        /// 当前显示面板索引
        /// </summary>
        private Int32 currentPanelIdx = 0;
        #endregion

        #region Methods
        /// <summary>
        /// Private so that windows are only obtained through Instance.
        /// </summary>
        private AddWGChatForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (workGroup != null)
                {
                    workGroup = null;
                }
                // Each setup page is disposed here and the list is emptied.
                foreach (WGSetupPageBase wgPage in setupPages)
                {
                    wgPage.Dispose();
                }
                setupPages.Clear();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnNext = new AlvaLix.Skin.ButtonBase();
            this.btnCancel = new AlvaLix.Skin.ButtonBase();
            this.panelContent = new Panel();
            this.btnPrev = new AlvaLix.Skin.ButtonBase();
            this.btnCreate = new AlvaLix.Skin.ButtonBase();
            this.SuspendLayout();
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnNext.BackColor = Color.Transparent;
            this.btnNext.Location = new Point(341, 372);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(75, 23);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "下一步(&N)";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCancel.BackColor = Color.Transparent;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(428, 372);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // panelContent
            // 
            this.panelContent.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right)));
            this.panelContent.Location = new Point(9, 46);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new Size(497, 320);
            this.panelContent.TabIndex = 43;
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnPrev.BackColor = Color.Transparent;
            this.btnPrev.Location = new Point(254, 372);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(75, 23);
            this.btnPrev.TabIndex = 5;
            this.btnPrev.Text = "上一步(&P)";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnCreate.BackColor = Color.Transparent;
            this.btnCreate.Location = new Point(341, 372);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new Size(75, 23);
            this.btnCreate.TabIndex = 5;
            this.btnCreate.Text = "确定(&O)";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // 
            // AddWGChatForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(516, 406);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCreate);
            this.MaximumSize = new Size(0, 0);
            this.Name = "AddWGChatForm";
            this.Text = "创建工作组";
            this.Controls.SetChildIndex(this.btnCreate, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnPrev, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.panelContent, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 加载子面板
        /// </summary>
        private void LoadPanels()
        {
            // The order of the array below sets the wizard order: the info page is index 0 and the
            // member page is index 1. Only the first page starts visible.
            WGSetupPageBase panelInfo = new WGInfoSetupControl();
            panelInfo.Title = panelInfo.Subject;
            panelInfo.Visible = true;
            panelInfo.Dock = DockStyle.Fill;

            WGSetupPageBase panelMembers = new WGMemberSetupControl();
            panelMembers.Title = panelMembers.Subject;
            panelMembers.Visible = false;
            panelMembers.Dock = DockStyle.Fill;

            WGSetupPageBase[] subPanels = new WGSetupPageBase[] 
            {   panelInfo, 
                panelMembers };
            setupPages.AddRange(subPanels);
            panelContent.Controls.AddRange(subPanels);

            // Start state: the first page, with only Next shown among the Prev/Next/Create
            // buttons.
            ActiveControl = panelInfo;
            currentPanelIdx = 0;
            btnPrev.Visible = false;
            btnNext.Visible = true;
            btnCreate.Visible = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The current page must pass PageExcute before the index advances. With two pages, going
        /// from 0 to 1 reaches Count - 1, so Prev and Create appear and Next hides. Create sits at
        /// the same location as Next.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            Boolean result = PageExcute(currentPanelIdx);
            if (!result)
            {
                return;
            }
            currentPanelIdx++;
            if (currentPanelIdx == setupPages.Count - 1)
            {
                this.btnPrev.Visible = true;
                this.btnNext.Visible = false;
                this.btnCreate.Visible = true;
            }
            else
            {
                this.btnPrev.Visible = true;
                this.btnNext.Visible = true;
                this.btnCreate.Visible = false;
            }
            SetPanelVisible();
        }

        /// <summary>
        /// Going back does not validate the page it leaves. Reaching index 0 hides Prev again.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            currentPanelIdx--;
            if (currentPanelIdx == 0)
            {
                this.btnPrev.Visible = false;
                this.btnNext.Visible = true;
                this.btnCreate.Visible = false;
            }
            else
            {
                this.btnPrev.Visible = true;
                this.btnNext.Visible = true;
                this.btnCreate.Visible = false;
            }
            SetPanelVisible();
        }

        /// <summary>
        /// Runs Excute on the page at currentPanelIdx. On failure it shows the page's message and
        /// the index stays put. On success the page's WorkGroup becomes the form's shared group.
        /// </summary>
        private bool PageExcute(Int32 pageIndex)
        {
            var excuteMessage = String.Empty;
            Boolean result = setupPages[currentPanelIdx].Excute(
                ref excuteMessage);
            if (!result)
            {
                MessageBoxHelper.ShowInformation(this, excuteMessage);
                return result;
            }
            else
            {
                workGroup = setupPages[currentPanelIdx].WorkGroup;
            }
            return result;
        }

        /// <summary>
        /// Hides every page and then shows the current one. The shared workGroup is passed to that
        /// page, so the member page builds on what the info page produced.
        /// </summary>
        private void SetPanelVisible()
        {
            foreach (WGSetupPageBase setupPage in setupPages)
            {
                setupPage.Visible = false;
            }
            setupPages[currentPanelIdx].Visible = true;
            setupPages[currentPanelIdx].WorkGroup = this.workGroup;
        }

        /// <summary>
        /// The last page must pass before anything is sent. The form joins the room under the
        /// user's own nickname, then asks for a reserved room. workGroup is passed along as
        /// callback data.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            Boolean result = PageExcute(currentPanelIdx);
            if (!result)
            {
                return;
            }
            MucManager mucManager = new MucManager(
                ManagerFacade.SessionManager.XmppConnection);
            mucManager.JoinRoom(this.workGroup.Jid,
                ((Chatter)ManagerFacade.SessionManager.Myself).Nickname);
            ManagerFacade.SessionManager.MucManager.CreateReservedRoom(
                this.workGroup.Jid, CreatedCallback, this.workGroup);
        }

        private void CreatedCallback(object sender, agsXMPP.protocol.client.IQ iq, object data)
        {
            // Server replies may arrive off the UI thread, so the call is re-posted to the form's
            // thread with the same arguments.
            if (InvokeRequired)
            {
                BeginInvoke(new agsXMPP.IqCB(CreatedCallback), new object[] { sender, iq, data });
                return;
            }

            // If reservation fails, MSG054 is shown and nothing is registered or submitted.
            if (iq.Type == agsXMPP.protocol.client.IqType.error)
            {
                MessageBoxHelper.ShowError(this, AppMessage.GetMessage(Resources.MSG054));
                return;
            }

            // The room is registered once under the lower-cased bare JID of the responding room, as
            // WorkGroupManager looks it up, so a repeated callback for the same room does not add a
            // second entry.
            if (!WorkGroup.All.ContainsKey(iq.From.Bare.ToLower()))
            {
                WorkGroup.All.Add(iq.From.Bare.ToLower(), workGroup);
            }

            //激活房间，向服务器提交房间的相关信息（这里包括房间名字、描述等信息）
            ManagerFacade.SessionManager.MucManager.SubmitForm(iq.From,
                workGroup.Name, workGroup.Introduction, SubmitCallback, null);

        }

        /// <summary>
        /// Handles the reply to the submitted room form. An error shows MSG055 with the server
        /// error. Other reply types besides error and result are ignored.
        /// </summary>
        private void SubmitCallback(object sender, agsXMPP.protocol.client.IQ iq, object data)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new agsXMPP.IqCB(SubmitCallback),
                    new object[] { sender, iq, data });
                return;
            }

            if (iq.Type == agsXMPP.protocol.client.IqType.error)
            {
                MessageBoxHelper.ShowError(this,
                    AppMessage.GetMessage(Resources.MSG055) + iq.Error);
                return;
            }

            if (iq.Type == agsXMPP.protocol.client.IqType.result)
            {
                // Order matters here. The user is dropped from the invite list before
                // InviteMembers runs, so no invitation goes to themselves. Any exception in these
                // steps shows MSG058 and leaves the window open.
                try
                {
                    //从邀请列表中移除自己
                    RemoveMyselfFromWorkGroup();
                    //工作组成员
                    ManagerFacade.WorkGroupManager.InviteMembers(workGroup);

                    //将自己添加为群主
                    AddMyselfAsOwerToWorkGroup();

                    //设置公告
                    if (!String.IsNullOrEmpty(workGroup.Announcement))
                    {
                        ManagerFacade.SessionManager.MucManager.ChangeSubject(workGroup.Jid, workGroup.Announcement);
                    }

                    //提示消息
                    string message = String.Format("【{0}】工作组创建成功！", workGroup.Name);
                    MessageBoxHelper.ShowInformation(this, message);
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.ShowFailure(ParentForm,
                        AppMessage.GetMessage(Resources.MSG058) + ex);
                }
            }
        }

        /// <summary>
        /// Matches the current user by bare JID. SingleOrDefault throws if more than one entry
        /// matches, and the caller's try block reports that as a failure.
        /// </summary>
        private void RemoveMyselfFromWorkGroup()
        {
            var mybare = ((Chatter)ManagerFacade.SessionManager.Myself).Jid.Bare;
            var me = workGroup.InvitedMembers.Where(
                m => { return m.Chatter.Jid.Bare.Equals(mybare); }).SingleOrDefault();
            if (me != null)
            {
                workGroup.InvitedMembers.Remove(me);
            }
        }

        /// <summary>
        /// Looks up the current user's chatter by bare JID and adds it to Members with owner
        /// affiliation.
        /// </summary>
        private void AddMyselfAsOwerToWorkGroup()
        {
            var myBare = ((Chatter)ManagerFacade.SessionManager.Myself).Jid.Bare;
            var mico = Chatter.FindChatter(myBare);
            IChatGroupMember me = new ChatGroupMember(mico);
            me.Role = Affiliation.owner;
            workGroup.Members.Add(me);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns one shared window. A null or disposed instance is replaced by a new one on the
        /// next access.
        /// </summary>
        public static AddWGChatForm Instance
        {
            get
            {
                //窗体唯一实例化
                if (instance == null || instance.IsDisposed)
                {
                    instance = new AddWGChatForm();
                }
                return instance;
            }
        }
        #endregion

        /// <summary>
        /// Pages are built on load, after the base load has run.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadPanels();
        }
    }
}
