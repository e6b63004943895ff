/*
 * Menu item for creating a company. It passes its arguments to BaseMenuItem and overrides nothing,
 * so enabling follows the base class.
 */
using System;
using System.Drawing;
using AlvaLix.Common.MenuItems;

namespace AlvaLix.ControlLib.Common.MenuItems
{
    /// <summary>
    /// 新建往来单位的菜单项；是否可用由所选单位分组的权限设定（见 ContactObjectMenuItems）
    /// </summary>
    public class AddCompanyMenuItem : BaseMenuItem
    {
        public AddCompanyMenuItem(string caption, Image image, EventHandler eventHandlder)
            : base(caption, image, eventHandlder)
        {
        }
    }
}
