/*
 * A menu item that passes the contact list of its group node to ContactTools.MailTo.
 */
using System;
using AlvaLix.Common.Nodes;
using AlvaLix.Resource.Properties;
using AlvaLix.Tools;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 给分组（部门、工作圈、联系人分组）的全部联系人发邮件
    /// </summary>
    public class SendBulkEmailMenuItem : BaseMenuItem
    {
        public SendBulkEmailMenuItem()
            : base("群发邮件")
        {
            this.Image = Resources.email_go;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Any other data source makes the click do nothing; this item has no IsEnabled
            // override.
            IContactGroupNode node = this.DataSource as IContactGroupNode;
            if (node != null)
            {
                ContactTools.MailTo(node.GetContactList());
            }
        }
    }
}
