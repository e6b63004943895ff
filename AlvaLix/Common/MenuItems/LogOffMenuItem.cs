/*
 * A menu item that runs the usual click handling first and then resets the system through the main
 * form's shared instance.
 */
using System.Windows.Forms;

using AlvaLix.Forms;

namespace AlvaLix.Common.MenuItems
{
    public class LogOffMenuItem : ToolStripMenuItem
    {
        public LogOffMenuItem()
        {

        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            MainForm.Instance.ResetSystem(true);
        }
    }
}
