/*
 * A contact button that dials the bound contact's telephone when clicked. It shows a call icon and
 * tooltip, hides itself when the contact has no telephone, and disables itself with a different
 * tooltip when the permission manager refuses phone contact.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Entities;

namespace AlvaLix.Common.ContactButton
{
    public class CallByTelButton : ContactButtonBase
    {
        public CallByTelButton() :
            base()
        {
            this.Image = Resource.Properties.Resources.call;
            toolTip1.SetToolTip(this, AppMessage.GetMessage(Resource.Properties.Resources.ToolTip18));
        }

        protected override void SetButtonStatus()
        {
            base.SetButtonStatus();

            this.Visible = contact.HaveTelephone;

            if (contact.HaveTelephone)
            {
                this.Enabled = Services.ManagerFacade.PermissionManager.CanContact(contact, Entities.Help.ContactToolType.Phone);
                if (!this.Enabled)
                {
                    toolTip1.SetToolTip(this, AppMessage.GetMessage(Resource.Properties.Resources.ToolTip01));
                }
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            // base.OnClick runs first, so the base click handling happens before the call is
            // placed with the contact and its Telephone value.
            AlvaLix.Tools.ContactTools.Call(contact, contact.Telephone);
        }
    }
}
