/*
 * Adds a context-menu item that starts bulk SMS sending for the contacts under a contact group
 * node. A click acts only when the menu's DataSource is an IContactGroupNode, and it passes that
 * node's contact list to ContactTools.SMSTo. IsEnabled greys the item out whenever the SMS
 * permission check fails, but only while data is bound.
 */
using System;
using AlvaLix.Util;
using AlvaLix.Resource;
using AlvaLix.Common.Nodes;
using AlvaLix.Services;
using AlvaLix.Entities.Help;
using AlvaLix.Entities;
using AlvaLix.Resource.Properties;
using AlvaLix.Tools;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 发送短信菜单结点
    /// </summary>
    public class SendBulkSmsMenuItem : BaseMenuItem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public SendBulkSmsMenuItem()
            : base(AppMessage.GetMessage(Resources.MenuItemText23))
        {
            this.Image = Resources.sendmessage;
        }

        /// <summary>
        /// 点击菜单时触发
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (this.DataSource is IContactGroupNode)
            {
                IContactGroupNode node = this.DataSource as IContactGroupNode;
                node.GetContactList();
                ContactTools.SMSTo( node.GetContactList());

            }
            
        }
        #region IMenuItem 成员

        /// <summary>
        /// 返回菜单可用状态
        /// </summary>
        /// <param name="enabled"></param>
        /// <returns></returns>
        protected override bool IsEnabled(bool enabled)
        {
            // With no bound data, the caller's enabled value is returned unchanged and no
            // permission check is made.
            if (this.DataSource == null)
            {
                return enabled;
            }

            // Lacking SMS permission disables the item regardless of what the base class would
            // decide.
            if (!ManagerFacade.PermissionManager.CanContact(ContactToolType.SMS))
            {
                return false;
            }

            return base.IsEnabled(enabled);
        }

        #endregion
    }
}
