/*
 * A menu item that opens the work-group creation window through WGCreateFormFactory.
 */
using System;
using AlvaLix.ControlLib.Tools.IM;
using AlvaLix.Services;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 创建工作组；服务器给了创建工作组的权限才可用
    /// </summary>
    public class CreateWorkGroupMenuItem : BaseMenuItem
    {
        public CreateWorkGroupMenuItem()
            : base("创建工作组")
        {
        }

        protected override bool IsEnabled(bool enabled)
        {
            // The Functions null check comes first, so a session without function data disables
            // the item instead of throwing.
            return enabled && ManagerFacade.PermissionManager.Functions != null
                && ManagerFacade.PermissionManager.Functions.AllowCreateWorkGroup;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            WGCreateFormFactory.Create();
        }
    }
}
