/*
 * A menu item with an email icon that sends mail to its contact when clicked and, once bound to
 * data, is enabled only for a contact that has an email address.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Entities;
using AlvaLix.Services;

namespace AlvaLix.Common.MenuItems
{
    public class SendEmailMenuItem : BaseMenuItem
    {
        public SendEmailMenuItem(string label)
            : base(label)
        {
            this.Image = Resource.Properties.Resources.email_go;
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            if (ContactObject != null)
            {
                IContactObject contact = ContactObject;
                Tools.ContactTools.SendMail(contact);
            }
        }

        protected override bool IsEnabled(bool enabled)
        {
            // Without a DataSource the caller's enabled value passes through unchanged.
            if (this.DataSource == null) return enabled;

            return ContactObject != null && ContactObject.HaveEmail;
        }
    }
}
