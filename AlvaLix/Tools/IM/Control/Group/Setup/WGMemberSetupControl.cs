/*
 * A work-group settings page that shows the group's members in a list view and stages membership
 * changes rather than applying them. Invited contacts are appended both as rows and to
 * workGroup.InvitedMembers. Deleting a row either withdraws a pending invite or queues the member
 * in workGroup.RemoveMembers. Each row's Tag carries its member object, which the duplicate check
 * and delete read back. Excute derives IsChanged from the two pending lists and rejects a group
 * left with no members, so the page itself sends nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.ControlLib.Contact.Select;
using AlvaLix.Resource.Properties;
using agsXMPP;
using agsXMPP.protocol.x.muc;
using AlvaLix.Common;
using AlvaLix.Common.Select;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Enums;
using AlvaLix.Services;
using AlvaLix.Skin;
using AlvaLix.Util;

namespace AlvaLix.Tools.IM.Control.Group.Setup
{
	/// <summary>
	/// 工作群组人员设置控件
	/// </summary>
	[ToolboxItem(false)]
	public class WGMemberSetupControl : WGSetupPageBase
	{
		/// <summary>
		/// Taken from the session manager when the control is constructed, so a session must
		/// already exist.
		/// </summary>
		private MucManager mucManager = ManagerFacade.SessionManager.MucManager;
		public WGMemberSetupControl()
		{
			InitializeComponent();
		}
		public WGMemberSetupControl(IWorkGroup workGroup, string title)
			: base(workGroup, title)
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Without a work group the list stays empty and the count label keeps its designer
			// value of "0".
			if (workGroup == null)
				return;

			BindMembersToLisview();
		}

		/// <summary>
		/// 绑定成员到listview
		/// </summary>
		private void BindMembersToLisview()
		{
			// Row layout: hidden first column, account (JID user part), name, sex; Tag holds the
			// member for later lookups.
			foreach (IChatGroupMember member in workGroup.Members)
			{
				// This text fills the hidden first column, which is kept at zero width, so the
				// visible name comes from the third subitem.
				ListViewItem lvi = new ListViewItem();
				lvi.Text = member.Name;
				Jid memberJid = member.Chatter.Jid;
				lvi.SubItems.Add(memberJid.User);
				lvi.SubItems.Add(member.Name);
				// Sex is nullable; an unset value shows as an empty cell rather than a default
				// label.
				string sex = member.Sex != null ?
					EnumClass<Sex, SexClass>.ToString(member.Sex.Value) : string.Empty;
				lvi.SubItems.Add(sex);
				lvi.Tag = member;

				lvMembers.Items.Add(lvi);
			}

			// Counted from the rows just added, so three members show "3".
			BindMemberCount();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			SelectContactForm form = new SelectContactForm();

			FilterConditions condition = new FilterConditions();
			condition.IsChatterColleague = true;
			form.Conditions = condition;

			// DialogResult.OK
			if (DialogFormManager.ShowDialog(form, this) != DialogResult.OK)
				return;

			// GetResults fills searchName by reference; its value is not used here.
			string searchName = string.Empty;
			// Null if the results are not an IList<IContact>, and the loop below would then throw.
			IList<IContact> localResults =
				form.GetResults(ref searchName) as IList<IContact>;

			IChatGroupMember aimMember = null;
			foreach (IContact item in localResults)
			{
				ListViewItem selectedLVI = new ListViewItem();
				selectedLVI.Text = item.Name;

				// 需要区分Chatter还是Contacter
				if (item is IChatterWrapper)
				{
					IChatterWrapper chatterWrapper = item as IChatterWrapper;
					Jid memberJid = chatterWrapper.Chatter.Jid;
					// Skips contacts already listed, whether current members or invited earlier in
					// this dialog.
					if (IsExisted(memberJid))
						continue;

					selectedLVI.SubItems.Add(memberJid.User);
					aimMember = new ChatGroupMember(chatterWrapper.Chatter);
				}
				else
				{
					// Only chatters can join a work group; any other contact type aborts the whole
					// add.
					throw new InvalidCastException("Work Group member");
				}

				// New invitees get member affiliation. Adding the row below also lets IsExisted
				// catch the same contact if it is picked again.
				aimMember.Role = Affiliation.member;
				workGroup.InvitedMembers.Add(aimMember);

				selectedLVI.Tag = aimMember;
				selectedLVI.SubItems.Add(item.Name);

				string sex = item.Sex != null ?
					EnumClass<Sex, SexClass>.ToString(item.Sex.Value) : string.Empty;
				selectedLVI.SubItems.Add(sex);
				lvMembers.Items.Add(selectedLVI);

				// Refreshed on every added row, so the label tracks the list as it grows.
				BindMemberCount();
			}

			// 群组内成员发生了变化
			IsChanged = true;

			form.Dispose();
		}

		private void BindMemberCount()
		{
			lblMemberCount.Text = lvMembers.Items.Count.ToString();
		}

		/// <summary>
		/// ListView中是否已经存在此成员
		/// </summary>
		/// <param name="jid"></param>
		/// <returns></returns>
		private bool IsExisted(Jid jid)
		{
			if (lvMembers.Items.Count > 0)
			{
				foreach (ListViewItem lvi in lvMembers.Items)
				{
					// Assumes every row's Tag is a ChatGroupMember; any other Tag makes this
					// throw.
					ChatGroupMember chatGroupMember = lvi.Tag as ChatGroupMember;
					// Bare JIDs are compared case-insensitively, so "Bob@host" matches "bob@host"
					// regardless of resource.
					if (string.Compare(chatGroupMember.Chatter.Jid.Bare, jid.Bare, true) == 0)
					{
						return true;
					}
				}
			}

			return false;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (lvMembers.SelectedItems != null && lvMembers.SelectedItems.Count > 0)
			{
				// MultiSelect is false, so only this first selected row can exist.
				ListViewItem lvi = lvMembers.SelectedItems[0];
				IChatGroupMember member = lvi.Tag as IChatGroupMember;
				// Refuses to remove yourself from the group.
				if (workGroup.Members.Count > 0
					&& ManagerFacade.SessionManager.Myself.Jid.Bare.Equals(member.Chatter.Jid.Bare))
				{
					MessageBoxHelper.ShowFailure(this, Resources.MSG269);
					return;
				}
				
				// A row invited in this dialog is simply withdrawn; any other row is queued in
				// RemoveMembers.
				if (!workGroup.InvitedMembers.Remove(member))
				{
					// Remove returns false for members who were present before this dialog, so
					// only those reach the removal queue.
					workGroup.RemoveMembers.Add(member);
				}

				// 群组内成员发生了变化
				IsChanged = true;

				// Dropping the row after staging lets the same contact be invited again later
				// without IsExisted rejecting it.
				lvMembers.Items.Remove(lvi);
				BindMemberCount();
			}
		}

		public override string Subject
		{
			get { return "工作组成员"; }
		}

		/// <summary>
		/// Returns false with errorMsg filled to block the save. For example, with no existing
		/// members and two invites it returns true and IsChanged becomes true.
		/// </summary>
		public override bool Excute(ref string errorMsg)
		{
			// Recomputed from the pending lists, overriding flags set by the button handlers.
			IsChanged = (workGroup.InvitedMembers.Count > 0
				|| workGroup.RemoveMembers.Count > 0);

			// A group must keep at least one existing or invited member.
			if (workGroup.Members.Count <= 0 && workGroup.InvitedMembers.Count <= 0)
			{
				errorMsg = Resources.MSG270;
				return false;
			}

			return true;
		}

		private void lvMembers_Resize(object sender, EventArgs e)
		{
			// Requires at least two columns, because the divisor below is the column count minus
			// one.
			int columnCount = lvMembers.Columns.Count;
			// Width is shared among the visible columns; with 4 columns and width 342, each gets
			// 342 / 3 = 114. Needs at least two columns.
			int columnWidth = lvMembers.Width / (columnCount - 1);

			// 第一列要隐藏
			lvMembers.Columns[0].Width = 0;

			for (int i = 1; i < columnCount; i++)
			{
				lvMembers.Columns[i].Width = columnWidth;
			}
		}

		/// <summary>
		/// Both buttons follow canDo, which the base page supplies, so a page without that right
		/// can only view the list.
		/// </summary>
		protected override void SetControlStatus()
		{
			btnInvite.Enabled = canDo;
			btnDelete.Enabled = canDo;
		}

		#region 组件设计器生成的代码

		private IContainer components;
		private Panel panel1;
		private ImageList imageList1;
		private ListViewBase lvMembers;
		private ColumnHeader columnHeader1;
		private ColumnHeader colAccountNo;
		private ColumnHeader colName;
		private ColumnHeader colSex;
		private Label lblMemberCount;
		private Label label1;
		private AlvaLix.Skin.ButtonBase btnDelete;
		private AlvaLix.Skin.ButtonBase btnInvite;

		/// <summary>
		/// The components container owns only the image list created with it. The other child
		/// controls are disposed through the base dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The image list is loaded from the control's resources. Adding the header panel last and
		/// then bringing it to the front docks it above the list view.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WGMemberSetupControl));
			this.panel1 = new Panel();
			this.btnDelete = new AlvaLix.Skin.ButtonBase();
			this.btnInvite = new AlvaLix.Skin.ButtonBase();
			this.lblMemberCount = new Label();
			this.label1 = new Label();
			this.imageList1 = new ImageList(this.components);
			this.lvMembers = new ListViewBase();
			this.columnHeader1 = new ColumnHeader();
			this.colAccountNo = new ColumnHeader();
			this.colName = new ColumnHeader();
			this.colSex = new ColumnHeader();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.btnInvite);
			this.panel1.Controls.Add(this.lblMemberCount);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 36);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(342, 33);
			this.panel1.TabIndex = 0;
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnDelete.BackColor = Color.Transparent;
			this.btnDelete.Location = new Point(262, 5);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new Size(75, 23);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "删除成员";
			this.btnDelete.UseVisualStyleBackColor = false;
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			// 
			// btnInvite
			// 
			this.btnInvite.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.btnInvite.BackColor = Color.Transparent;
			this.btnInvite.Location = new Point(181, 5);
			this.btnInvite.Name = "btnInvite";
			this.btnInvite.Size = new Size(75, 23);
			this.btnInvite.TabIndex = 2;
			this.btnInvite.Text = "邀请成员";
			this.btnInvite.UseVisualStyleBackColor = false;
			this.btnInvite.Click += new EventHandler(this.btnAdd_Click);
			// 
			// lblMemberCount
			// 
			this.lblMemberCount.AutoSize = true;
			this.lblMemberCount.ImageAlign = ContentAlignment.MiddleRight;
			this.lblMemberCount.Location = new Point(88, 10);
			this.lblMemberCount.Name = "lblMemberCount";
			this.lblMemberCount.Size = new Size(11, 12);
			this.lblMemberCount.TabIndex = 1;
			this.lblMemberCount.Text = "0";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(7, 10);
			this.label1.Name = "label1";
			this.label1.Size = new Size(65, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "成员个数：";
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "male.bmp");
			this.imageList1.Images.SetKeyName(1, "female.bmp");
			// 
			// lvMembers
			// 
			this.lvMembers.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.lvMembers.BorderStyle = BorderStyle.None;
			this.lvMembers.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.colAccountNo,
				this.colName,
				this.colSex});
			this.lvMembers.FullRowSelect = true;
			this.lvMembers.IsColumnClickSort = true;
			this.lvMembers.Location = new Point(0, 70);
			this.lvMembers.MultiSelect = false;
			this.lvMembers.Name = "lvMembers";
			this.lvMembers.OwnerDraw = true;
			this.lvMembers.RowBackColor2 = Color.FromArgb(241, 246, 250);
			this.lvMembers.SelectedColor = Color.FromArgb(60, 148, 212);
			this.lvMembers.Size = new Size(342, 247);
			this.lvMembers.SortSignIndex = -1;
			this.lvMembers.TabIndex = 1;
			this.lvMembers.UseCompatibleStateImageBehavior = false;
			this.lvMembers.View = View.Details;
			this.lvMembers.Resize += new EventHandler(this.lvMembers_Resize);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 0;
			// 
			// colAccountNo
			// 
			this.colAccountNo.Text = "账号";
			this.colAccountNo.Width = 172;
			// 
			// colName
			// 
			this.colName.Text = "姓名";
			this.colName.Width = 100;
			// 
			// colSex
			// 
			this.colSex.Text = "性别";
			this.colSex.Width = 65;
			// 
			// WGMemberSetupControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.lvMembers);
			this.Name = "WGMemberSetupControl";
			this.Size = new Size(342, 320);
			this.Controls.SetChildIndex(this.lvMembers, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
