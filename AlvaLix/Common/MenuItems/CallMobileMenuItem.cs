/*
 * Menu item that calls a contact's mobile number through ContactTools, enabled only when such a
 * call is possible.
 */
using System;
using AlvaLix.Entities;
using AlvaLix.Tools;
using AlvaLix.Services;
using AlvaLix.Entities.Help;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.MenuItems
{
    public class CallMobileMenuItem : BaseMenuItem
    {
        public CallMobileMenuItem(string label) : base(label)
        {
            this.Image = Resources.phone_sound;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (this.ContactObject == null)
            {
                return;
            }

            // Objects that are not an IContact are ignored on click.
            IContact contact = this.ContactObject as IContact;
            if (contact != null)
            {
                ContactTools.Call(contact, contact.Mobile);
            }
        }

        /// <summary>
        /// Without a data source the base state passes through unchanged. With one, the item is
        /// enabled only for an IContact that has a mobile number, while the current user has a SIP
        /// account and phone permission; a missing or non-contact object disables it.
        /// </summary>
        protected override bool IsEnabled(bool enabled)
        {
            if (this.DataSource == null)
            {
                return enabled;
            }

            if (this.ContactObject == null)
            {
                return false;
            }

            bool can = false;

            IContact contact = this.ContactObject as IContact;
            if (contact != null)
            {
                can = (contact.HaveMobile && ManagerFacade.SessionManager.Myself.SipAccount != null && ManagerFacade.PermissionManager.CanContact(ContactToolType.Phone));
            }

            return can;
        }
    }
}
