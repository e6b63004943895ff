/*
 * A menu item that dials the contact's landline through ContactTools.
 */
using System;
using AlvaLix.Entities;
using AlvaLix.Tools;
using AlvaLix.Services;
using AlvaLix.Entities.Help;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 拨打联系人的电话（座机）
    /// </summary>
    public class CallTelephoneMenuItem : BaseMenuItem
    {
        public CallTelephoneMenuItem(string label) : base(label)
        {
            this.Image = Resources.call;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            IContact contact = this.ContactObject as IContact;
            if (contact != null)
            {
                // It always dials the Telephone number; the mobile number is not used here.
                ContactTools.Call(contact, contact.Telephone);
            }
        }

        protected override bool IsEnabled(bool enabled)
        {
            IContact contact = this.ContactObject as IContact;
            // The incoming enabled value is ignored. The item is on only when there is a contact
            // with a telephone, the signed-in user has a SIP account, and phone contact is
            // permitted.
            return contact != null && contact.HaveTelephone && ManagerFacade.SessionManager.Myself.SipAccount != null
                && ManagerFacade.PermissionManager.CanContact(ContactToolType.Phone);
        }
    }
}
