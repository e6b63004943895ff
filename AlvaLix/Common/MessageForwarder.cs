/*
 * Redirects one message number to a control while the cursor is over it, calling the control's
 * protected WndProc through reflection.
 */
using System.Reflection;
using System.Windows.Forms;

namespace AlvaLix.Common
{
    /// <summary>
    /// 把发往别的窗口的某个消息（如鼠标滚轮 0x20A）转给鼠标下的控件，使它不获得焦点也能滚动
    /// </summary>
    public class MessageForwarder : IMessageFilter
    {
        private static readonly MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly Control control;
        private readonly int message;

        public MessageForwarder(Control control, int message)
        {
            this.control = control;
            this.message = message;
            // The filter applies to the message loop of the thread that constructs this object.
            // The Disposed handler removes the filter again.
            Application.AddMessageFilter(this);
            control.Disposed += delegate { Application.RemoveMessageFilter(this); };
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Messages already aimed at the control pass through unchanged. Any other matching
            // message, including one for the control's child windows, is retargeted when the
            // cursor is inside the control's client area.
            if (m.Msg != message || !control.IsHandleCreated || m.HWnd == control.Handle || !control.Visible
                || !control.RectangleToScreen(control.ClientRectangle).Contains(Control.MousePosition))
            {
                return false;
            }
            wndProc.Invoke(control, new object[] { Message.Create(control.Handle, m.Msg, m.WParam, m.LParam) });
            return true;
        }
    }
}
