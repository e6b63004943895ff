/*
 * Tree node for a work group member: it passes the member to the ChatterNode base, keeps it for
 * the GroupMember property, returns it as the node's entity and builds its context menu from it.
 */
using System.Windows.Forms;

using AlvaLix.Entities;
using AlvaLix.Skin;
using AlvaLix.Common.MenuItems;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 工作组成员节点
    /// </summary>
    public sealed class GroupMemberNode : ChatterNode
    {
        private IChatGroupMember groupMember;

        #region 构造函数
        public GroupMemberNode(IChatGroupMember groupMember)
            : base(groupMember)
        {
            this.groupMember = groupMember;
        }

        #endregion

        #region 父类方法重写
        /// <summary>
        /// 获取上下文菜单项
        /// </summary>
        /// <returns></returns>
        protected override ToolStripItem[] DoGetMenuItems()
        {
            // A new ContactObjectMenuItems is built from the stored member on every call, so the
            // menu items are created fresh each time the menu is requested.
            ContactObjectMenuItems items = new ContactObjectMenuItems(groupMember);
            return items.GetMenuItems();

        }
        #endregion


        #region 属性定义
        /// <summary>
        /// 获取工作组成员对象
        /// </summary>
        public IChatGroupMember GroupMember
        {
            get { return groupMember; }
        }

        #endregion

        /// <summary>
        ///  获取关联树节点的实体对象
        /// </summary>
        /// <returns></returns>
        protected override object DoGetEntity()
        {
            return groupMember;
        }
    }
}
