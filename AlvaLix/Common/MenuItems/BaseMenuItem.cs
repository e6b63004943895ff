/*
 * Builds context-menu items whose caption is looked up through AppMessage, falling back to the
 * given text when the lookup returns null. The Enabled getter passes the stored flag through
 * CanDo. With no DataSource bound, the flag comes back unchanged. Otherwise the item is also
 * disabled while the session reports disconnected, and subclasses can veto it through IsEnabled.
 * ContactObject resolves the bound node's Entity to a contact for subclasses to use.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using AlvaLix.Resource;
using AlvaLix.Common.Nodes;
using AlvaLix.Entities;
using AlvaLix.Services;


namespace AlvaLix.Common.MenuItems
{
    public class BaseMenuItem : ToolStripMenuItem
    {
        // for auto generated item's Entity.
        private IBindContextMenuNode dataSource;
        /// <summary>
        /// The node whose Entity drives enablement and ContactObject. It stays null for items not
        /// tied to a node, and then Enabled behaves like a plain menu item.
        /// </summary>
        public IBindContextMenuNode DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        public BaseMenuItem() { }
        public BaseMenuItem(string text)
            : base(AppMessage.GetMessage(text) ?? text)
        {
        }

        public BaseMenuItem(string text, Image img)
            : base((AppMessage.GetMessage(text) ?? text), img)
        {
        }

        public BaseMenuItem(string text, EventHandler OnClick)
            : base(AppMessage.GetMessage(text) ?? text, null, OnClick)
        {
        }
        public BaseMenuItem(string text, Image img, EventHandler OnClick)
            : base(AppMessage.GetMessage(text) ?? text, img, OnClick)
        {
        }

        #region overrride members
        public override bool Enabled
        {
            get
            {
                return this.CanDo(base.Enabled);
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Checks IContactObjectRefrence first, then IContactObjectWrapper, then the entity itself
        /// as IContact, and yields null when none match. It reads DataSource.Entity without a null
        /// check, so callers need a bound DataSource.
        /// </summary>
        protected IContactObject ContactObject
        {
            get
            {
                IContactObject co = null;
                if (DataSource.Entity is IContactObjectRefrence)
                {
                    co = (DataSource.Entity as IContactObjectRefrence).ContactObject;
                }
                else if (DataSource.Entity is IContactObjectWrapper)
                {
                    co = (DataSource.Entity as IContactObjectWrapper).ContactObject;
                }
                else
                {
                    co = DataSource.Entity as IContact;
                }
                return co;
            }
        }
        #endregion


        #region private members

        /// <summary>
        /// 根据属性与Entity本身属性的权限 和 enable 设定 可以执行的动作 CanDo
        /// </summary>
        private bool CanDo(bool enabled)
        {
            if (this.DataSource == null)
            {
                return enabled;
            }

            //如果掉线则不允许执行
            bool disconnected = SessionManager.Instance.Disconnected;
            // Disconnection wins: because && short-circuits, IsEnabled is not consulted while
            // disconnected.
            return !disconnected && this.IsEnabled(enabled);
        }

        /// <summary>
        /// 导出给 RunTime 扩展 
        /// </summary>
        protected virtual bool IsEnabled(bool enabled)
        {
            return enabled;
        }
        #endregion
    }
}
