using System.Drawing;
using System.Windows.Forms;
using AlvaLix.ControlLib.Tools.VOIP;

namespace AlvaLix.Tools.VOIP
{
    /// <summary>
    /// 转坐席：输入分机号码后转接、会议或拨打
    /// </summary>
    public class TransferStationForm : Form
    {
        private static TransferStationForm instance;
        private static TransferStationHander transferStationHander;
        private readonly TextBox txt_extNo = new TextBox { Name = "txt_extNo", Location = new Point(12, 12), Width = 130 };

        /// <summary>
        /// 选中转接对象. Kept across instances: Close() on a window never shown disposes it.
        /// </summary>
        public event TransferStationHander TransferStationEvent
        {
            add { transferStationHander += value; }
            remove { transferStationHander -= value; }
        }

        public static TransferStationForm Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = new TransferStationForm();
                }
                return instance;
            }
        }

        private TransferStationForm()
        {
            Button btn_ok = new Button { Name = "btn_ok", Text = "确定", Location = new Point(150, 10), Width = 60 };
            btn_ok.Click += delegate { Submit(); };
            Text = AlvaLix.Resource.Properties.Resources.ToolTip25;
            ClientSize = new Size(222, 44);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            AcceptButton = btn_ok;
            Controls.AddRange(new Control[] { txt_extNo, btn_ok });
        }

        private void Submit()
        {
            string extNo = txt_extNo.Text.Trim();
            if (extNo.Length > 0 && transferStationHander != null)
            {
                txt_extNo.Text = string.Empty;
                transferStationHander(new CallObject(extNo));
            }
        }

        /// <summary>
        /// Closing only hides the window, so the SIP window's subscription stays on this instance.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
