/*
 * Wraps MessageBox with a fixed caption and icon for each kind of message. All of them go through
 * one private Show that handles threading and ownership.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.Common
{
    /// <summary>
    /// 统一的消息框；owner 所在线程不是当前线程时转到其线程显示。
    /// </summary>
    public static class MessageBoxHelper
    {
        public static void ShowFailure(IWin32Window owner, string text)
        {
            Show(owner, text, "失败", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowError(IWin32Window owner, string text)
        {
            Show(owner, text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowWarning(IWin32Window owner, string text)
        {
            Show(owner, text, "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static void ShowInformation(IWin32Window owner, string text)
        {
            Show(owner, text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Confirm(IWin32Window owner, string text)
        {
            return Show(owner, text, "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Control control = owner as Control;
            // IsDisposed is tested before InvokeRequired. Invoke blocks the calling thread until
            // the user closes the box on the owner's thread, and that nested call re-enters this
            // method.
            if (control != null && !control.IsDisposed && control.InvokeRequired)
            {
                return (DialogResult)control.Invoke(new Func<DialogResult>(() => Show(owner, text, caption, buttons, icon)));
            }
            // A control without a live handle cannot own the box, so the box is shown unowned
            // instead. For example, if a form is closed before a worker reports an error, the
            // error box has no owner.
            if (control != null && (control.IsDisposed || !control.IsHandleCreated))
            {
                owner = null;
            }
            return owner == null ? MessageBox.Show(text, caption, buttons, icon) : MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
