/*
 * Adds a tree node for a private contact, which hands the contact to the base ContactNode and also
 * keeps it in its own field. The constructor appends the company short name and full name to the
 * node text. The context menu comes from ContactObjectMenuItems built for this contact, and the
 * bound entity is the contact itself.
 */
using AlvaLix.Entities;
using System.Windows.Forms;
using AlvaLix.Entities.Impl;
using AlvaLix.Util;
using AlvaLix.Services;
using AlvaLix.Common.MenuItems;
using AlvaLix.Common.Nodes;

namespace AlvaLix.ControlLib.Common.Trees.Nodes
{
    /// <summary>
    /// 私有联系人结点
    /// </summary>
    public class PrivateContactNode : ContactNode
    {
        private IPrivateContact privateContact;

        /// <summary>
        /// 获取或设置联系人绑定的数据
        /// </summary>
        public IPrivateContact PrivateContact
        {
            get
            {
                return privateContact;
            }
            // DoGetMenuItems and DoGetEntity read this field, so they follow a newly assigned
            // contact. The text appended in the constructor is left as it was.
            set
            {
                privateContact = value;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="privateContact"></param>
        public PrivateContactNode(IPrivateContact privateContact)
            : base(privateContact)
        {
            this.privateContact = privateContact;
            AppendInfoForText(privateContact.CompanyShortName, privateContact.CompanyName);

        }

        #region imp

        /// <summary>
        /// 实现它以获取结点绑定的菜单列表
        /// </summary>
        /// <returns></returns>
        protected override ToolStripItem[] DoGetMenuItems()
        {
            return new ContactObjectMenuItems(privateContact).GetMenuItems();
        }

        /// <summary>
        /// 实现它以获取结点绑定的数据
        /// </summary>
        /// <returns></returns>
        protected override object DoGetEntity()
        {
            return privateContact;
        }
        #endregion
    }
}
