/*
 * A department node in a tree that keeps two typed lists, child departments and colleague nodes,
 * in step with its WinForms Nodes collection, so every add, insert, remove and clear changes both.
 * Online and total colleague counts are summed recursively over child departments, and UpdateText
 * shows them in the label. RefreshDeptmentNodeText and RemoveEmptyChildNode walk the subtree the
 * same way. GetContactList selects colleagues by department coding prefix for the mail-to handler,
 * and menu items and the entity come from the wrapped department.
 */
using System;
using System.Collections.Generic;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Entities;
using AlvaLix.Tools;
using AlvaLix.Enums;
using AlvaLix.Entities.Impl;
using AlvaLix.Common.MenuItems;
using System.Windows.Forms;
using System.Linq;

namespace AlvaLix.Common.Nodes
{
	/// <summary>
	/// 部门节点
	/// 部门下包含子部门，也包含联系人
	/// </summary>
	public class DepartmentNode : MessageNotifyNode, IContactGroupNode, IUpdateNodeCount
	{
		private List<DepartmentNode> departmentNodes = new List<DepartmentNode>();

		public List<DepartmentNode> DepartmentNodes
		{
			get { return departmentNodes; }
		}

		public void RemoveEmptyChildNode()
		{
			// Runs backwards because RemoveDepartmentNode shrinks the list, and a forward loop
			// would skip the entry after each removed one; a child whose whole subtree has no
			// colleagues is dropped at once, otherwise its own children are checked.
			for (int i = departmentNodes.Count - 1; i >= 0; i--)
			{
				DepartmentNode dp = departmentNodes[i];
				if (dp.TotalColleagueCount == 0)
					RemoveDepartmentNode(dp);
				else
					dp.RemoveEmptyChildNode();
			}
		}

		public void RefreshDeptmentNodeText()
		{
			// Each label reads counts recomputed over its whole subtree, so parents and children
			// are each refreshed independently.
			UpdateText();
			for (int i = 0; i < departmentNodes.Count; i++)
			{
				DepartmentNode dp = departmentNodes[i];
				dp.RefreshDeptmentNodeText();
			}
		}

		private List<ColleagueNode> colleagueNodes = new List<ColleagueNode>();

		public List<ColleagueNode> ColleagueNodes
		{
			get { return colleagueNodes; }
		}

		public void AddDepartmentNode(DepartmentNode departmentNode)
		{
			departmentNodes.Add(departmentNode);
			this.Nodes.Add(departmentNode);
		}

		public void RemoveDepartmentNode(DepartmentNode departmentNode)
		{
			departmentNodes.Remove(departmentNode);
			this.Nodes.Remove(departmentNode);
		}

		public void AddColleagueNode(ColleagueNode colleagueNode)
		{
			colleagueNodes.Add(colleagueNode);
			this.Nodes.Add(colleagueNode);
		}

		public void InsertColleagueNode(int index, ColleagueNode colleagueNode)
		{
			colleagueNodes.Insert(index, colleagueNode);
			this.Nodes.Insert(index, colleagueNode);
		}

		public void RemoveColleagueNode(ColleagueNode colleagueNode)
		{
			colleagueNodes.Remove(colleagueNode);
			this.Nodes.Remove(colleagueNode);
		}

		private IDepartment department;

		public IDepartment Department
		{
			get { return department; }
		}

		/// <summary>
		/// Empties the typed lists and the entries in Nodes together, so both stay in step.
		/// </summary>
		public void ClearAllNodes()
		{
			colleagueNodes.Clear();
			departmentNodes.Clear();
			this.Nodes.Clear();
		}

		public DepartmentNode(IDepartment department)
			: base(department)
		{
			this.department = department;
		}

		private Button button;

		public Button Button
		{
			get { return button; }
			set { button = value; }
		}			

		public int OnlineColleagueCount
		{
			get
			{
				// Example: 2 online colleagues directly here plus children reporting 1 and 0 gives
				// 3.
				int result = GetOnlineColleagueCount();
				foreach (DepartmentNode dp in departmentNodes)
				{
					result += dp.OnlineColleagueCount;
				}
				return result;
			}
		}

		public int TotalColleagueCount
		{
			get
			{
				// Counts colleague nodes only, never department nodes, summed through every level
				// below.
				int result = GetColleagueNodeCount();
				foreach (DepartmentNode dp in departmentNodes)
				{
					result += dp.TotalColleagueCount;
				}
				return result;
			}
		}

		public void UpdateText()
		{
			// Gives a label such as "Sales (3/10)", online first, then total.
			Text = Department.Name
				+ " (" + OnlineColleagueCount + "/" + TotalColleagueCount + ")";
			// A node not yet attached to a tree has no view to repaint, so only its own bounds are
			// invalidated when one exists.
			if (TreeView != null)
			{
				TreeView.Invalidate(Bounds);
			}
		}

		public int GetColleagueNodeCount()
		{
			return colleagueNodes.Count;
		}

		public virtual int GetOnlineColleagueCount()
		{
			int result = 0;
			foreach (ColleagueNode cn in colleagueNodes)
			{
				// A colleague with no Chatter counts as offline; any state other than Offline
				// counts as online.
				if (cn.Colleague.Chatter != null)
				{
					if (cn.Colleague.Chatter.OnlineState != OnlineStatus.Offline)
						result++;
				}
			}
			return result;
		}

        /// <summary>
        /// Upcasts each colleague to IContact for ConvertAll.
        /// </summary>
        private static Converter<IColleague, IContact> di = delegate(IColleague c)
        {
            return c;
        };

		/// <summary>
		/// 得到该部门下所有的，当前登录用户有权限的联系人
		/// </summary>
		/// <returns></returns>
        public IList<IContact> GetContactList()
        {
            // Reads every colleague in Colleague.All, not only this node's children, keeping those
            // whose department allows access and whose coding starts with this department's
            // coding, which takes in this department and its descendants.
            return Colleague.All.Values.Where(c => c.Department.AllowAccess && c.Department.Coding.StartsWith(department.Coding)).ToList().ConvertAll<IContact>(di) as IList<IContact>;
        }

        private static void mailToMenuItem_Click(object sender, EventArgs e)
        {
            BaseMenuItem menuItem = sender as BaseMenuItem;
            // The handler is static, so the group node comes from the menu item's DataSource.
            IContactGroupNode dn = menuItem.DataSource as IContactGroupNode;
            ContactTools.MailTo(dn.GetContactList());
        }

		protected override System.Windows.Forms.ToolStripItem[] DoGetMenuItems()
		{
			ContactObjectMenuItems cotMenuItems = new ContactObjectMenuItems(department);
			return cotMenuItems.GetMenuItems();
		}

		protected override object DoGetEntity()
		{
			return department;
		}

		public override bool IsGroupNode
		{
			get { return true; }
		}
	}
}
