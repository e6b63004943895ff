/*
 * A tree node for a frequent-contact record. The record itself is both the menu source and the
 * node's entity.
 */
using System.Windows.Forms;
using AlvaLix.Common.MenuItems;
using AlvaLix.Entities;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 常用联系人结点
    /// </summary>
    public class FrequentContactNode : TreeNodeBase
    {
        private readonly IFrequentContact frequentContact;

        public FrequentContactNode(IFrequentContact frequentContact)
            : base(frequentContact.Name)
        {
            this.frequentContact = frequentContact;
        }

        public IFrequentContact FrequentContact
        {
            get { return frequentContact; }
        }

        protected override ToolStripItem[] DoGetMenuItems()
        {
            // A new set of menu items is built on every call.
            return new ContactObjectMenuItems(frequentContact).GetMenuItems();
        }

        protected override object DoGetEntity()
        {
            // The record is returned, not its ContactObject.
            return frequentContact;
        }
    }
}
