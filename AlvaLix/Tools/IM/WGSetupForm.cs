/*
 * Shows a settings dialog for one work group, where three side labels pick which page the
 * PageManagerContainer shows, with the information page shown first. The constructor keeps a
 * cloned snapshot of the group, and the pages edit the live group. When the container raises
 * OnPageExcuteCompleted, the form compares the snapshot with the live group and calls
 * ManagerFacade.WorkGroupManager. The announcement request goes first, then the name and
 * description request, and member invites and removals go last. Failures are shown through
 * uiInvoker on the form's thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Skin;
using AlvaLix.Common.Labels;
using AlvaLix.Common.Pages;
using AlvaLix.Entities;
using agsXMPP.protocol.client;
using agsXMPP;
using AlvaLix.Tools.IM.Control.Group.Setup;
using AlvaLix.Services;
using AlvaLix.Common;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Tools.IM
{
    /// <summary>
    /// Settings dialog for one work group. Side labels switch pages, and each finished page pushes
    /// its changes to the server.
    /// </summary>
    public class WGSetupForm : NormalFormBase
    {
        private IContainer components;
        private Panel panel1;
        private LabelExt lblWGSetup;
        private LabelExt lblWGMember;
        private LabelExt lblWGInfo;
        private PictureBox pictureBox1;
        private PageManagerContainer wgManagerContainer;
        private AlvaLix.Skin.ButtonBase btChangePhoto;
        /// <summary>
        /// The live group object that every page receives and edits.
        /// </summary>
        private IWorkGroup workGroup;
        /// <summary>
        /// The unedited clone, used only as the baseline for comparisons.
        /// </summary>
        private IWorkGroup tmpWorkGroup;
        /// <summary>
        /// Error display delegate, null until OnLoad assigns it.
        /// </summary>
        private Action<string> uiInvoker;

        /// <summary>
        /// Resource manager for this form's own type, used by the label click handlers to reload a
        /// label's designer resources.
        /// </summary>
        ComponentResourceManager selfRes;

        #region Win 窗体设计器生成的代码

        /// <summary>
        /// When disposing with a non-null components, clears the label list, drops both group
        /// references and the error delegate, and unsubscribes from the container before disposing
        /// components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                if (labelList != null)
                {
                    labelList.Clear();
                }

                if (workGroup != null)
                {
                    workGroup = null;
                }

                if (tmpWorkGroup != null)
                {
                    tmpWorkGroup = null;
                }

                if (uiInvoker != null)
                {
                    uiInvoker = null;
                }

                wgManagerContainer.OnPageExcuteCompleted -= new EventHandler(OnPageExcuteCompleted);

                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WGSetupForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btChangePhoto = new AlvaLix.Skin.ButtonBase();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblWGSetup = new AlvaLix.Common.Labels.LabelExt();
            this.lblWGMember = new AlvaLix.Common.Labels.LabelExt();
            this.lblWGInfo = new AlvaLix.Common.Labels.LabelExt();
            this.wgManagerContainer = new AlvaLix.Common.Pages.PageManagerContainer();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.btChangePhoto);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.lblWGSetup);
            this.panel1.Controls.Add(this.lblWGMember);
            this.panel1.Controls.Add(this.lblWGInfo);
            this.panel1.Location = new System.Drawing.Point(8, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(122, 362);
            this.panel1.TabIndex = 0;
            // 
            // btChangePhoto
            // 
            this.btChangePhoto.BackColor = System.Drawing.Color.Transparent;
            this.btChangePhoto.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btChangePhoto.Location = new System.Drawing.Point(27, 100);
            this.btChangePhoto.Name = "btChangePhoto";
            this.btChangePhoto.Size = new System.Drawing.Size(75, 23);
            this.btChangePhoto.TabIndex = 40;
            this.btChangePhoto.Text = "更换图标";
            this.btChangePhoto.UseVisualStyleBackColor = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new System.Drawing.Point(37, 35);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(50, 50);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // lblWGSetup
            // 
            this.lblWGSetup.ActivedForeColor = System.Drawing.SystemColors.WindowText;
            this.lblWGSetup.BackColor = System.Drawing.Color.Transparent;
            this.lblWGSetup.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWGSetup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWGSetup.HaveLine = false;
            this.lblWGSetup.HoverBackColor = System.Drawing.Color.Transparent;
            this.lblWGSetup.Image = ((System.Drawing.Image)(resources.GetObject("lblWGSetup.Image")));
            this.lblWGSetup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWGSetup.Location = new System.Drawing.Point(8, 235);
            this.lblWGSetup.Name = "lblWGSetup";
            this.lblWGSetup.NormalForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWGSetup.Size = new System.Drawing.Size(94, 23);
            this.lblWGSetup.TabIndex = 0;
            this.lblWGSetup.Text = "工作组设置";
            this.lblWGSetup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWGSetup.UnactivedBackColor = System.Drawing.Color.Transparent;
            this.lblWGSetup.Visible = false;
            this.lblWGSetup.Click += new System.EventHandler(this.lblWGSetup_Click);
            // 
            // lblWGMember
            // 
            this.lblWGMember.ActivedForeColor = System.Drawing.SystemColors.WindowText;
            this.lblWGMember.BackColor = System.Drawing.Color.Transparent;
            this.lblWGMember.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWGMember.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWGMember.HaveLine = true;
            this.lblWGMember.HoverBackColor = System.Drawing.Color.Transparent;
            this.lblWGMember.Image = ((System.Drawing.Image)(resources.GetObject("lblWGMember.Image")));
            this.lblWGMember.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWGMember.Location = new System.Drawing.Point(8, 195);
            this.lblWGMember.Name = "lblWGMember";
            this.lblWGMember.NormalForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWGMember.Size = new System.Drawing.Size(94, 23);
            this.lblWGMember.TabIndex = 0;
            this.lblWGMember.Text = "工作组成员";
            this.lblWGMember.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWGMember.UnactivedBackColor = System.Drawing.Color.Transparent;
            this.lblWGMember.Click += new System.EventHandler(this.lblWGMember_Click);
            // 
            // lblWGInfo
            // 
            this.lblWGInfo.ActivedForeColor = System.Drawing.SystemColors.WindowText;
            this.lblWGInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblWGInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblWGInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWGInfo.HaveLine = false;
            this.lblWGInfo.HoverBackColor = System.Drawing.Color.Transparent;
            this.lblWGInfo.Image = ((System.Drawing.Image)(resources.GetObject("lblWGInfo.Image")));
            this.lblWGInfo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWGInfo.Location = new System.Drawing.Point(8, 161);
            this.lblWGInfo.Name = "lblWGInfo";
            this.lblWGInfo.NormalForeColor = System.Drawing.SystemColors.ControlText;
            this.lblWGInfo.Size = new System.Drawing.Size(94, 23);
            this.lblWGInfo.TabIndex = 0;
            this.lblWGInfo.Text = "工作组资料";
            this.lblWGInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblWGInfo.UnactivedBackColor = System.Drawing.Color.Transparent;
            this.lblWGInfo.Click += new System.EventHandler(this.lblWGInfo_Click);
            // 
            // wgManagerContainer
            // 
            this.wgManagerContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.wgManagerContainer.BackColor = System.Drawing.Color.Transparent;
            this.wgManagerContainer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("wgManagerContainer.BackgroundImage")));
            this.wgManagerContainer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.wgManagerContainer.Location = new System.Drawing.Point(128, 35);
            this.wgManagerContainer.Name = "wgManagerContainer";
            this.wgManagerContainer.Size = new System.Drawing.Size(350, 362);
            this.wgManagerContainer.TabIndex = 1;
            // 
            // WGSetupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(486, 406);
            this.Controls.Add(this.wgManagerContainer);
            this.Controls.Add(this.panel1);
            this.FormSystemBtnSet = AlvaLix.Skin.FormSystemBtn.Close;
            this.IsResize = false;
            this.Name = "WGSetupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工作组设置";
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.wgManagerContainer, 0);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Holds the side labels in the order info, member, setup, so ClearOtherLabelsStyle can
        /// reset all but one.
        /// </summary>
        private List<LabelExt> labelList = new List<LabelExt>();

        public WGSetupForm(IWorkGroup workGroup)
        {
            InitializeComponent();

            // lblWGSetup is hidden by the designer but is still listed, so its style is reset like
            // the visible ones.
            labelList.AddRange(new LabelExt[] { lblWGInfo, lblWGMember, lblWGSetup });

            this.workGroup = workGroup;
            // Snapshot of the group before any page edits it. OnPageExcuteCompleted compares
            // against it to decide which server requests to send.
            tmpWorkGroup = workGroup.Clone() as IWorkGroup;

            // Pending invite and remove lists start empty, so ManagerMembers sends only the member
            // changes made in this dialog.
            this.workGroup.InvitedMembers.Clear();
            this.workGroup.RemoveMembers.Clear();

            selfRes = new System.ComponentModel.ComponentResourceManager(this.GetType());
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Marks the information label active to match the page shown just below.
            lblWGInfo.SetActived();

            // Set here rather than in the constructor, and used by both failure paths to show the
            // message over this form.
            uiInvoker = msg =>
            {
                MessageBoxHelper.ShowError(this, msg);
            };

            // The first page is WGInfoSetupControl, titled with the label's current text.
            wgManagerContainer.ShowPanel<WGInfoSetupControl, IWorkGroup, string>(workGroup, lblWGInfo.Text);

            // Subscribed after the first page is shown, and removed again in Dispose so the
            // container no longer calls into a disposed form.
            wgManagerContainer.OnPageExcuteCompleted += new EventHandler(OnPageExcuteCompleted);
        }

        /// <summary>
        /// For example, if only Name changes from "Team" to "Sales", only the name and description
        /// request is sent, and member changes wait for its reply. If Name changes from "Team" to
        /// "team", that counts as no change, and ManagerMembers runs at once.
        /// </summary>
        private void OnPageExcuteCompleted(object sender, EventArgs e)
        {
            // Comparisons ignore case, so a change that only alters letter case is never sent to
            // the server.
            if (!tmpWorkGroup.Announcement.Equals(workGroup.Announcement, StringComparison.OrdinalIgnoreCase))
            {
                // Sent with no callback and apart from the name path, so its outcome is not
                // checked here and does not block member changes.
                ManagerFacade.WorkGroupManager.ChangeGroupSubject(workGroup);
            }

            // Member changes wait for the name/description reply. If that request returns an
            // error, no invites or removals are sent.
            if (!tmpWorkGroup.Name.Equals(workGroup.Name, StringComparison.OrdinalIgnoreCase) ||
                !tmpWorkGroup.Introduction.Equals(workGroup.Introduction, StringComparison.OrdinalIgnoreCase))
            {
                ManagerFacade.WorkGroupManager.ChangeGroupNameAndDesc(workGroup, new IqCB(SubmitCallback));
            }
            else
            {
                // Nothing to rename, so member changes go out at once.
                ManagerMembers();
            }
        }

        /// <summary>
        /// Reply to ChangeGroupNameAndDesc. It may run off the UI thread, so errors are shown
        /// through BeginInvoke onto the form's thread.
        /// </summary>
        private void SubmitCallback(object sender, IQ iq, object data)
        {
            // Comes from the request's data argument, not from the workGroup field.
            IWorkGroup group = data as IWorkGroup;

            // A reply whose type is neither error nor result does nothing, so neither a message
            // nor member changes follow.
            if (iq.Type == IqType.error)
            {
                // The shown text is the localized MSG055 message followed by the reply's error.
                BeginInvoke(uiInvoker, AppMessage.GetMessage(Resources.MSG055) + iq.Error);
            }
            else if (iq.Type == IqType.result)
            {
                // Members are told about the new name only after the server accepts it.
                ManagerFacade.WorkGroupManager.NotifyMemberGroupNameChanaged(group);
                // Runs on whatever thread delivered the reply, so a failure inside is again routed
                // through BeginInvoke.
                ManagerMembers();
            }
        }

        /// <summary>
        /// Invites are sent before removals. If either throws, the error is shown, and any invites
        /// already sent stay in place.
        /// </summary>
        private void ManagerMembers()
        {
            try
            {
                ManagerFacade.WorkGroupManager.InviteMembers(workGroup);
                ManagerFacade.WorkGroupManager.RemoveMembers(workGroup);
            }
            catch (Exception e)
            {
                // Appends the whole exception text to the localized MSG058 message.
                BeginInvoke(uiInvoker, AppMessage.GetMessage(Resources.MSG058) + e);
            }
        }

        /// <summary>
        /// The three click handlers differ only in the page type they ask the container to show.
        /// </summary>
        private void lblWGInfo_Click(object sender, EventArgs e)
        {
            ClearOtherLabelsStyle(sender as LabelExt);
            LabelExt ext = sender as LabelExt;
            // Reloads the label's resources so the page title passed to ShowPanel is the localized
            // text, not text changed at runtime.
            selfRes.ApplyResources(ext, ext.Name);
            // Passes the same live group object that the other pages edit, so edits made on one
            // page stay when another is shown.
            wgManagerContainer.ShowPanel<WGInfoSetupControl, IWorkGroup, string>(workGroup, ext.Text);
        }

        private void lblWGMember_Click(object sender, EventArgs e)
        {
            ClearOtherLabelsStyle(sender as LabelExt);
            LabelExt ext = sender as LabelExt;
            selfRes.ApplyResources(ext, ext.Name);
            wgManagerContainer.ShowPanel<WGMemberSetupControl, IWorkGroup, string>(workGroup, ext.Text);
        }

        private void lblWGSetup_Click(object sender, EventArgs e)
        {
            ClearOtherLabelsStyle(sender as LabelExt);
            LabelExt ext = sender as LabelExt;
            selfRes.ApplyResources(ext, ext.Name);
            wgManagerContainer.ShowPanel<WGMsgRemindSetupControl, IWorkGroup, string>(workGroup, ext.Text);
        }

        /// <summary>
        /// Labels are compared by reference, so a null selectedLabel resets every label in the
        /// list.
        /// </summary>
        private void ClearOtherLabelsStyle(LabelExt selectedLabel)
        {
            // Resets every other label so only the clicked one looks active.
            labelList.ForEach(lbl =>
            {
                if (lbl != selectedLabel)
                {
                    lbl.RestoreDefalutStyle();
                }
            });
        }
    }
}
