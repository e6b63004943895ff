/*
 * Reuses the system setup item's click handling and only switches the panel it opens to SELF.
 */
using AlvaLix.Common.Setup;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 打开设置窗口的个人资料页面
    /// </summary>
    public class MyselfSetupMenuItem : SystemSetupMenuItem
    {
        protected override SetupForm.SetupFormType PanelType
        {
            get { return SetupForm.SetupFormType.SELF; }
        }
    }
}
