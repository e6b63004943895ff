/*
 * On click, this item passes false to MainForm.Instance.ResetSystem after the normal click
 * handling.
 */
using System;
using System.Windows.Forms;
using AlvaLix.Forms;

namespace AlvaLix.Common.MenuItems
{
    /// <summary>
    /// 退出程序（不回到登录窗口）
    /// </summary>
    public class ExitSystemMenuItem : ToolStripMenuItem
    {
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            MainForm.Instance.ResetSystem(false);
        }
    }
}
