/*
 * Tab page showing a department's members as a tree under a fixed header. OnLoad turns off message
 * notifications and card display on the tree. It then queues the tree build to run after the load
 * handling returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.ControlLib.Common.Trees;

namespace AlvaLix.Tools.IM.Control.Group
{
	/// <summary>
	/// 部门列表
	/// </summary>
	public class DepartmentMemberListControl : DepartmentPageBase
	{
		protected DepartmentMemberListControl()
		{ }

		public DepartmentMemberListControl(Entities.IDepartment department)
			: base(department)
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Without a department, such as after the parameterless constructor, the tree is left
			// unbuilt.
			if (department == null)
				return;

			tvMembers.NeedMessageNotify = false;
			tvMembers.IsShowCard = false;
			// BeginInvoke posts the build to the message loop, so it runs after OnLoad completes
			// rather than inside it.
			BeginInvoke(new Action<EventArgs>((ev) =>
			{
				this.tvMembers.BuildTree();
			}), e);
		}

		public override string Title
		{
			get
			{
				// Tab caption is taken from the localized resources.
				return Resource.AppMessage.GetMessage(Resource.Properties.Resources.TabPageMember);
			}
		}

		#region 组件设计器生成的代码

		private IContainer components;
		private DepartGroupTreeView tvMembers;
		private Label label1;
		private Panel panel1;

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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DepartmentMemberListControl));
			this.tvMembers = new DepartGroupTreeView();
			this.label1 = new Label();
			this.panel1 = new Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tvMembers
			// 
			this.tvMembers.BorderStyle = BorderStyle.None;
			this.tvMembers.Dock = DockStyle.Fill;
			this.tvMembers.DrawMode = TreeViewDrawMode.OwnerDrawAll;
			this.tvMembers.FullRowSelect = true;
			this.tvMembers.HideSelection = false;
			this.tvMembers.HotTracking = true;
			this.tvMembers.ImageIndex = 12;
			this.tvMembers.Indent = 15;
			this.tvMembers.ItemHeight = 20;
			this.tvMembers.Location = new Point(0, 25);
			this.tvMembers.Name = "tvMembers";
			this.tvMembers.NeedMessageNotify = true;
			this.tvMembers.SelectedImageIndex = 12;
			this.tvMembers.ShowLines = false;
			this.tvMembers.ShowPlusMinus = false;
			this.tvMembers.ShowRootLines = false;
			this.tvMembers.Size = new Size(201, 313);
			this.tvMembers.TabIndex = 13;
			// 
			// label1
			// 
			this.label1.BackColor = Color.Transparent;
			this.label1.Dock = DockStyle.Top;
			this.label1.Font = new Font("宋体", 10.5F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
			this.label1.Location = new Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new Size(201, 25);
			this.label1.TabIndex = 12;
			this.label1.Text = "单位成员";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// panel1
			// 
			this.panel1.BackgroundImage = ((Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.BackgroundImageLayout = ImageLayout.Stretch;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = DockStyle.Top;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(201, 25);
			this.panel1.TabIndex = 14;
			// 
			// DepartmentMemberListControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Transparent;
			this.Controls.Add(this.tvMembers);
			this.Controls.Add(this.panel1);
			this.Name = "DepartmentMemberListControl";
			this.Size = new Size(201, 338);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
