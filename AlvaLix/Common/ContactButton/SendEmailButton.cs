/*
 * Contact button showing the email image and a tooltip that opens an email to its contact, and is
 * visible only when that contact has an email address.
 */
using System;
using AlvaLix.Resource.Properties;
using AlvaLix.Resource;
using AlvaLix.Tools;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;
using AlvaLix.Services;

namespace AlvaLix.Common.ContactButton
{
    /// <summary>
    /// 发送邮件按钮
    ///</summary>
    public class SendEmailButton : ContactButtonBase
    {
        public SendEmailButton()
        {
            this.Image = Resources.main_email;

            toolTip1.SetToolTip(this, AppMessage.GetMessage(Resources.ToolTip15));
        }

        protected override void SetButtonStatus()
        {
            base.SetButtonStatus();

            // Hidden rather than disabled when the contact has no address.
            this.Visible = contact.HaveEmail;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            ContactTools.SendMail(contact);
        }
    }
}
