/*
 * Abstract base for tree nodes, with two hooks that subclasses fill in: one for the node's menu
 * items and one for its entity. GetMenuItems takes the hook's items, detaches each from any
 * earlier menu and binds BaseMenuItem items to this node. Entity just forwards to its hook.
 * AppendInfoForText adds a suffix to the node text and keeps it for subclasses.
 */
using System.Windows.Forms;
using AlvaLix.Common.MenuItems;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 树结点基类：结点提供自己的右键菜单和绑定的实体；取菜单时把菜单项的数据源设为本结点。
    /// </summary>
    public abstract class TreeNodeBase : TreeNode, IBindContextMenuNode
    {
        private string appendedInfo;

        protected TreeNodeBase(string text)
            : base(text)
        {
        }

        public ToolStripItem[] GetMenuItems()
        {
            // A null array is returned unchanged, and only a non-null array is walked.
            ToolStripItem[] items = DoGetMenuItems();
            if (items != null)
            {
                foreach (ToolStripItem item in items)
                {
                    // The items are shared by all menus. Mono keeps an item's previous menu as its
                    // parent (and draws it blank) unless it leaves that menu first.
                    if (item.Owner != null)
                    {
                        item.Owner.Items.Remove(item);
                    }
                    BaseMenuItem menuItem = item as BaseMenuItem;
                    if (menuItem != null)
                    {
                        // Other item types get no data source; with shared items, the last node to
                        // fetch them becomes their source.
                        menuItem.DataSource = this;
                    }
                }
            }
            return items;
        }

        public object Entity
        {
            // Calls the hook on each read, with nothing cached here.
            get { return DoGetEntity(); }
        }

        /// <summary>
        /// 是否为联系人的分组结点
        /// </summary>
        public virtual bool IsGroupNode
        {
            get { return false; }
        }

        /// <summary>
        /// 在结点文字后附加灰色的说明文字；info 为空时用 otherInfo
        /// </summary>
        protected void AppendInfoForText(string info, string otherInfo)
        {
            // If info is null or empty, otherInfo is stored; if that is null or empty too, Text is
            // left unchanged.
            appendedInfo = string.IsNullOrEmpty(info) ? otherInfo : info;
            if (!string.IsNullOrEmpty(appendedInfo))
            {
                // Text is appended to, not replaced, so a second call adds another suffix.
                Text += TreeConst.NODE_TEXT_SPLITER + appendedInfo;
            }
        }

        protected string AppendedInfo
        {
            get { return appendedInfo; }
        }

        protected abstract ToolStripItem[] DoGetMenuItems();

        protected abstract object DoGetEntity();
    }
}
