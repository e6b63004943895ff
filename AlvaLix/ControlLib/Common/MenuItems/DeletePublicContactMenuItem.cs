/*
 * Menu item for removing a public contact, enabled only when the bound entity is a PublicContact
 * that passes the RemoveItem permission check.
 */
using System;

using AlvaLix.Common.MenuItems;
using AlvaLix.Entities.Impl;
using System.Drawing;
using AlvaLix.Entities;
using AlvaLix.Entities.Security;

namespace AlvaLix.ControlLib.Common.MenuItems
{
    /// <summary>
    /// 删除脱落公共联系人的菜单项
    /// </summary>
    public class DeletePublicContactMenuItem : BaseMenuItem
    {
        public DeletePublicContactMenuItem(string caption, Image image, EventHandler eventHandlder)
            : base(caption, image, eventHandlder)
        {
        }

        protected override bool IsEnabled(bool enabled)
        {
            if (this.DataSource == null)
            {
                return enabled;
            }

            if (this.DataSource.Entity is PublicContact)
            {
                PublicContact pc = this.DataSource.Entity as PublicContact;
                // The permission check decides on its own; the incoming enabled flag is ignored
                // here.
                return pc.CheckPermission(FunctionWeight.RemoveItem);
            }
            // Any other entity type disables the item.
            return false;
        }
    }
}
