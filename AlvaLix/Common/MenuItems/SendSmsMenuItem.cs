/*
 * Menu item that sends an SMS to the bound contact. It is enabled only when the resolved contact
 * object is an IContact with a mobile number and SMS contact is permitted.
 */
using System;

using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Entities.Help;

namespace AlvaLix.Common.MenuItems
{
    public class SendSmsMenuItem : BaseMenuItem
    {
        public SendSmsMenuItem(string lable)
            : base(lable)
        {
            this.Image = Resources.SMS;            
        }


        protected override void OnClick(EventArgs e)
        {
            // Base click handling runs first, and the SMS step is skipped when no IContact can be
            // resolved.
            base.OnClick(e);

            if (this.ContactObject == null)
            {
                return;
            }
            IContact contact = this.ContactObject as IContact;
            if (contact != null)
            {
                Tools.ContactTools.SendSMS(contact);
            }
        }

        protected override bool IsEnabled(bool enabled)
        {
            if (this.ContactObject == null)
            {
                return false;
            }

            bool haveMobile = false;
            IContact contact = this.ContactObject as IContact;
		    if (contact != null)
		    {
		        // Both conditions must hold, so a contact that has a mobile number but no SMS
		        // permission stays disabled.
		        haveMobile = contact.HaveMobile && ManagerFacade.PermissionManager.CanContact(ContactToolType.SMS);
		    }
		    return haveMobile;
        }
    }
}
