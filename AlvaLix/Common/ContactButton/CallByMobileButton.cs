/*
 * Adds a contact button that places a phone call to the bound contact's mobile number.
 * SetButtonStatus hides the button when the contact has no mobile. Otherwise it enables the button
 * according to the phone permission check and picks the tooltip that matches. A click passes the
 * contact and its mobile number to ContactTools.Call.
 */
using System;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Services;
using AlvaLix.Entities.Help;
using AlvaLix.Tools;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.ContactButton
{
    /// <summary>
    /// 拨打手机按钮
    /// </summary>
    public class CallByMobileButton : ContactButtonBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CallByMobileButton()
            : base()
        {
            this.Image = Resources.main_call;
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        protected override void SetButtonStatus()
        {
            // The base refresh runs first, so the visibility, enabled state and tooltip set below
            // override anything the base sets for the same properties.
            base.SetButtonStatus();
            this.Visible = contact.HaveMobile;
            if (contact.HaveMobile)
            {
                this.Enabled = ManagerFacade.PermissionManager.CanContact(contact, ContactToolType.Phone);

                if (!this.Enabled)
                {
                    this.toolTip1.SetToolTip(this, AppMessage.GetMessage(Resources.ToolTip01));
                }
                else
                {
                    this.toolTip1.SetToolTip(this, AppMessage.GetMessage(Resources.ToolTip14));
                }
            }
        }

        /// <summary>
        /// 按钮点击时触发执行的事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ContactTools.Call(contact, contact.Mobile);
        }
    }
}
