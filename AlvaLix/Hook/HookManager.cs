/*
 * Raises a static MouseDown event for left, right and middle button presses. It installs an
 * application message filter while at least one handler is subscribed and removes it when the last
 * one leaves. Presses are therefore reported only for windows of this program.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.Hook
{
    /// <summary>
    /// 鼠标按下的通知（屏幕坐标）。Windows 的全局钩子在此由程序自己的消息过滤代替，只报告本程序窗口中的按下。
    /// </summary>
    public static class HookManager
    {
        private static MouseEventHandler mouseDown;
        private static readonly MouseDownFilter filter = new MouseDownFilter();

        public static event MouseEventHandler MouseDown
        {
            add
            {
                // The filter is installed when the first handler subscribes.
                if (mouseDown == null)
                {
                    Application.AddMessageFilter(filter);
                }
                mouseDown += value;
            }
            remove
            {
                mouseDown -= value;
                if (mouseDown == null)
                {
                    // Once the last handler leaves, the filter is removed so messages are no
                    // longer inspected.
                    Application.RemoveMessageFilter(filter);
                }
            }
        }

        private class MouseDownFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                // WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_MBUTTONDOWN
                MouseButtons button = m.Msg == 0x201 ? MouseButtons.Left : m.Msg == 0x204 ? MouseButtons.Right : m.Msg == 0x207 ? MouseButtons.Middle : MouseButtons.None;
                // A local copy, so an unsubscribe between the check and the call cannot null the
                // handler.
                MouseEventHandler handler = mouseDown;
                if (button != MouseButtons.None && handler != null)
                {
                    // Sender is null, the click count is 1 and the wheel delta 0; the position is
                    // the cursor's screen position when the filter runs.
                    handler(null, new MouseEventArgs(button, 1, Control.MousePosition.X, Control.MousePosition.Y, 0));
                }
                // Returning false lets the message go on to its control.
                return false;
            }
        }
    }
}
