/*
 * Draws a fax button with its own icon and tooltip, and shows it only for contacts that have a
 * fax.
 */
using System;
using AlvaLix.Services;
using AlvaLix.Resource.Properties;
using AlvaLix.Resource;

namespace AlvaLix.Common.ContactButton
{
    public class SendFaxButton : ContactButtonBase
    {
        public SendFaxButton()
        {
            base.Image = Resources.main_fax;
            toolTip1.SetToolTip(this, AppMessage.GetMessage(Resources.ToolTip17));
        }

        protected override void SetButtonStatus()
        {
            base.SetButtonStatus();
            // The base status runs first, so this assignment decides the final visibility and
            // hides the button when contact.HaveFax is false.
            base.Visible = contact.HaveFax;
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
    }
}
