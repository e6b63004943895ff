/*
 * Menu item for deleting a company, enabled only when the entity is a Company granting RemoveItem.
 * Groups or other entities leave it disabled whatever flag is passed in.
 */
using System;
using System.Drawing;
using AlvaLix.Common.MenuItems;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Security;

namespace AlvaLix.ControlLib.Common.MenuItems
{
    /// <summary>
    /// 删除往来单位的菜单项，需有删除权限
    /// </summary>
    public class DeleteCompanyMenuItem : BaseMenuItem
    {
        public DeleteCompanyMenuItem(string caption, Image image, EventHandler eventHandlder)
            : base(caption, image, eventHandlder)
        {
        }

        protected override bool IsEnabled(bool enabled)
        {
            Company company = this.DataSource.Entity as Company;
            return company != null && company.CheckPermission(FunctionWeight.RemoveItem);
        }
    }
}
