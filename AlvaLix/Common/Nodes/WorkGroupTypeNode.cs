/*
 * Adds a tree node that heads a work group category, labelled with its name followed by a child
 * count in parentheses. Its context menu offers only a create-work-group item, and it reports
 * itself as a group node.
 */
using System;
using AlvaLix.Entities;
using System.Windows.Forms;
using AlvaLix.Common.MenuItems;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 联系人分组结点
    /// </summary>
    public class WorkGroupTypeNode : TreeNodeBase
    {
        public WorkGroupTypeNode(string workGroupTypeName)
            : base(workGroupTypeName)
        {
            base.Text = workGroupTypeName + "(" + base.Nodes.Count+")";
        }

        /// <summary>
        /// One static menu item instance is shared by every node of this type, so they all hand out
        /// the same ToolStripItem from DoGetMenuItems.
        /// </summary>
        private static CreateWorkGroupMenuItem createWorkGroupMenuItem = new CreateWorkGroupMenuItem();



        #region implment override methods
        /// <summary>
        /// 实现它以获取结点绑定的数据
        /// </summary>
        /// <returns></returns>
        protected override object DoGetEntity()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 实现它以获取结点绑定的菜单列表
        /// </summary>
        /// <returns></returns>
        protected override ToolStripItem[] DoGetMenuItems()
        {
            return new ToolStripItem[] { createWorkGroupMenuItem };
            
        }

        /// <summary>
        /// 是否为联系人的分组结点
        /// </summary>
        public override bool IsGroupNode { get { return true; } }
        #endregion
    }
}
