/*
 * Tree node for a public contact, built on ContactNode. After the base constructor runs, it
 * appends the contact's company short and full names to the node text. It supplies menu items and
 * the entity from the public contact itself.
 */
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Common.MenuItems;
using AlvaLix.Common.Nodes;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    /// <summary>
    /// 公共联系人结点
    /// </summary>
    public class PublicContactNode : ContactNode
    {
        private readonly IPublicContact publicContact;

        public PublicContactNode(IPublicContact publicContact)
            : base(publicContact)
        {
            this.publicContact = publicContact;
            AppendInfoForText(publicContact.CompanyShortName, publicContact.CompanyName);
        }

        public IPublicContact PublicContact
        {
            get { return publicContact; }
        }

        protected override ToolStripItem[] DoGetMenuItems()
        {
            return new ContactObjectMenuItems(publicContact).GetMenuItems();
        }

        protected override object DoGetEntity()
        {
            return publicContact;
        }
    }
}
