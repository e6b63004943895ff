using System.Drawing;
using System.Windows.Forms;
using AlvaLix.ControlLib.Tools.VOIP;

namespace AlvaLix.Tools.VOIP
{
    /// <summary>
    /// 来电提醒：显示来电方，接听或拒接
    /// </summary>
    public class IncomingCallForm : Form
    {
        private readonly Label lb_caller = new Label { AutoSize = true, Location = new Point(12, 15) };
        private readonly Button btn_accept = new Button { Name = "btn_accept", Text = "接听", Location = new Point(12, 45) };
        private readonly Button btn_reject = new Button { Text = "拒接", Location = new Point(100, 45) };
        private readonly Button btn_mute = new Button { Text = "静音", Location = new Point(188, 45) };

        public IncomingCallForm()
        {
            Text = AlvaLix.Resource.AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.CallLogIncoming);
            ClientSize = new Size(276, 80);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Controls.AddRange(new Control[] { lb_caller, btn_accept, btn_reject, btn_mute });
        }

        public void AddIncomlingCall(IncomingCall inCall)
        {
            ShowCaller(inCall.CallObject);
            btn_accept.Click += delegate { inCall.AcceptCall(); };
            btn_reject.Click += delegate { inCall.RejectCall(); };
            btn_mute.Click += delegate { inCall.MuteSound(); };
            Show();
            // The caller's name arrives later from the contact lookup, on another thread.
            inCall.CallObject.CallObjectChangeEvent += c =>
            {
                if (InvokeRequired) BeginInvoke((MethodInvoker)delegate { ShowCaller(c); });
                else ShowCaller(c);
            };
        }

        private void ShowCaller(CallObject call)
        {
            lb_caller.Text = string.IsNullOrEmpty(call.CallName) ? call.CallNo : call.CallName + " (" + call.CallNo + ")";
        }
    }
}
