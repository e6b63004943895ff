/*
 * Menu item for adding a public contact. Its IsEnabled ignores the incoming flag and decides from
 * group permissions alone.
 */
using System;
using System.Drawing;
using System.Linq;
using AlvaLix.Common.MenuItems;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Security;
using AlvaLix.Services.Contact;

namespace AlvaLix.ControlLib.Common.MenuItems
{
    /// <summary>
    /// 新建公共联系人的菜单项：在分组上需该分组的添加权限，其他位置需有任一可添加的分组
    /// </summary>
    public class AddPublicContactMenuItem : BaseMenuItem
    {
        public AddPublicContactMenuItem(string caption, Image image, EventHandler eventHandlder)
            : base(caption, image, eventHandlder)
        {
        }

        protected override bool IsEnabled(bool enabled)
        {
            PublicContactGroup group = this.DataSource.Entity as PublicContactGroup;
            if (group != null)
            {
                return group.CheckPermission(FunctionWeight.AddItem);
            }
            // Off a group node, the item is enabled when at least one public contact group grants
            // AddItem, so with no groups it is disabled.
            return ContactManagerFacade.PublicContactGroupManager.GetAll().Any(g => g.CheckPermission(FunctionWeight.AddItem));
        }
    }
}
