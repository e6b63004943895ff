/*
 * Shows each updater message as a warning box with only an OK button.
 */
using System.Windows.Forms;

namespace Update
{
    public static class MsgBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
