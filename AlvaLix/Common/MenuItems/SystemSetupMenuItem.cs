/*
 * Opens the shared setup window on the panel chosen by the overridable PanelType.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Common.Setup;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 打开设置窗口的系统设置页面
    /// </summary>
    public class SystemSetupMenuItem : ToolStripMenuItem
    {
        protected virtual SetupForm.SetupFormType PanelType
        {
            get { return SetupForm.SetupFormType.SYS; }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            SetupForm form = SetupForm.GetInstance();
            form.ChangePanel(PanelType);
            form.Show();
            // This is set after Show, so a minimized or maximized window returns to normal size
            // before Activate.
            form.WindowState = FormWindowState.Normal;
            form.Activate();
        }
    }
}
