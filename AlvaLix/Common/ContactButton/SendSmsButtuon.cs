/*
 * A contact button that starts with the SMS icon and tooltip, hides itself when the contact has no
 * mobile number, is enabled only if the permission manager allows SMS for that contact, and on
 * click hands the contact to ContactTools.SendSMS.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Resource.Properties;
using AlvaLix.Resource;
using AlvaLix.Tools;
using AlvaLix.Services;

namespace AlvaLix.Common.ContactButton
{
    public class SendSmsButtuon : ContactButtonBase
    {
        public SendSmsButtuon()
            : base()
        {
            Image = Resources.main_sms;
            toolTip1.SetToolTip(this, AppMessage.GetMessage(Resources.ToolTip16));
            
        }

        protected override void SetButtonStatus()
        {
            base.SetButtonStatus();
            Visible = contact.HaveMobile;
            if (contact.HaveMobile)
            {
                // Only reached when a mobile number exists; a denied permission disables the
                // button and replaces the tooltip with the ToolTip01 message.
                Enabled = ManagerFacade.PermissionManager.CanContact(contact, Entities.Help.ContactToolType.SMS);
                if (!Enabled)
                {
                    toolTip1.SetToolTip(this, AppMessage.GetMessage(Resources.ToolTip01));
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ContactTools.SendSMS(contact);
            
        }

    }
}
