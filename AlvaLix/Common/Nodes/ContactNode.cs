/*
 * A base node that holds a contact and uses the contact's name as its initial text. A null contact
 * fails in the base call.
 */
using AlvaLix.Entities;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 联系人结点，鼠标停留时显示联系人名片
    /// </summary>
    public abstract class ContactNode : TreeNodeBase
    {
        private readonly IContact contact;

        protected ContactNode(IContact contact)
            : base(contact.Name)
        {
            this.contact = contact;
        }

        public IContact Contact
        {
            get { return contact; }
        }
    }
}
