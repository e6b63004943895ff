/*
 * Wraps a recent contact as a tree node: the node text is the contact's name, read once in the
 * constructor. Each menu request builds fresh items from the recent contact, and the recent
 * contact itself is returned as the node's entity.
 */
using System.Windows.Forms;
using AlvaLix.Common.MenuItems;
using AlvaLix.Entities;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 最近联系人结点
    /// </summary>
    public class RecentContactNode : TreeNodeBase
    {
        private readonly IRecentContact recentContact;

        public RecentContactNode(IRecentContact recentContact)
            : base(recentContact.Name)
        {
            this.recentContact = recentContact;
        }

        public IRecentContact RecentContact
        {
            get { return recentContact; }
        }

        public IContactObject ContactObj
        {
            get { return recentContact.ContactObject; }
        }

        protected override ToolStripItem[] DoGetMenuItems()
        {
            return new ContactObjectMenuItems(recentContact).GetMenuItems();
        }

        protected override object DoGetEntity()
        {
            return recentContact;
        }
    }
}
