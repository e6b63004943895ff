/*
 * Presents a public contact group as a tree node captioned "name (count)", supplying the group as
 * its entity, a context menu built on each call, and its contacts typed as IContact.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

using AlvaLix.Common;
using AlvaLix.Common.Nodes;
using AlvaLix.Common.MenuItems;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
	public class PublicContactGroupNode : TreeNodeBase, IUpdateNodeCount, IContactGroupNode
    {
        private PublicContactGroup contactGroup;

        public PublicContactGroup ContactGroup
        {
            get { return contactGroup; }
        }

        public PublicContactGroupNode(PublicContactGroup contactGroup) : base(contactGroup.Name)
        {
            this.contactGroup = contactGroup;
            // The starting count is the group's stored item count, so "Staff" with 5 contacts
            // shows "Staff (5)".
            this.Text = this.contactGroup.Name + " (" + contactGroup.ItemsProxy.Count + ")";
        }

        protected override object DoGetEntity()
        {
            return contactGroup;
        }

        public override bool IsGroupNode
        {
            get { return true; }
        }

        protected override ToolStripItem[] DoGetMenuItems()
        {
            var menu = new ContactObjectMenuItems(contactGroup);
            return menu.GetMenuItems();
        }

        #region IUpdateNodeCount 成员

        public virtual void UpdateText()
        {
            this.Text = this.contactGroup.Name + " (" + this.Nodes.Count + ")";
            
            // 重绘节点
            if (this.TreeView != null) 
                this.TreeView.Invalidate(this.Bounds);
        }

        #endregion

        #region IContactFilter 成员

        public IList<IContact> GetContactList()
        {
            // Builds a new list on each call, upcasting every stored contact to IContact.
            return contactGroup.ItemsProxy.GetValues().ToList().ConvertAll<IContact>(pc => pc);
        }

        #endregion
    }
}
