/*
 * Shows one SMS record in a single shared control. A caller fills it through AddSmsToDetail, and
 * the back button puts the SMS list back into the message-management form's panel.
 */
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Tools.History;

namespace AlvaLix.ControlLib.Tools.History
{
    /// <summary>
    /// 一条短信记录的详细内容；“返回”回到短信列表
    /// </summary>
    public class SmsDetailControl : UserControl
    {
        private static SmsDetailControl instance;

        public static SmsDetailControl Instance
        {
            get
            {
                // A new control is built whenever the old one has been disposed, for example after
                // its host panel was torn down, so callers never receive a disposed instance.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new SmsDetailControl();
                }
                return instance;
            }
        }

        private readonly Label lblInfo = new Label();
        private readonly TextBox txtContent = new TextBox();

        private SmsDetailControl()
        {
            Button btnBack = new Skin.ButtonBase { Text = "返回", Location = new Point(6, 3), Size = new Size(87, 25) };
            // The back button closes nothing; it asks MessageManageForm to show
            // SmsManageControl.Instance in its panel instead.
            btnBack.Click += delegate { MessageManageForm.Instance.BuildControlToPanel(SmsManageControl.Instance); };
            Panel top = new Panel { Dock = DockStyle.Top, Height = 32 };
            top.Controls.Add(btnBack);
            lblInfo.Dock = DockStyle.Top;
            lblInfo.Height = 60;
            lblInfo.Padding = new Padding(6);
            txtContent.Dock = DockStyle.Fill;
            txtContent.Multiline = true;
            txtContent.ReadOnly = true;
            txtContent.ScrollBars = ScrollBars.Vertical;
            // Controls added later are docked first. The top bar therefore takes the top edge, the
            // label sits under it, and the text box fills what is left.
            Controls.Add(txtContent);
            Controls.Add(lblInfo);
            Controls.Add(top);
        }

        public void AddSmsToDetail(ISmsLog smsLog)
        {
            // A null log returns early and leaves the previous record's text on screen.
            if (smsLog == null)
            {
                return;
            }
            // When Sent is false, the status line is the failure text followed by ErrMsg. When it
            // is true, ErrMsg is not shown.
            lblInfo.Text = string.Format("接收人({0})：{1}\n发送时间：{2}\n状态：{3}", smsLog.ReceiverCount, smsLog.Receivers, smsLog.LogTime,
                smsLog.Sent ? "发送成功" : "发送失败 " + smsLog.ErrMsg);
            txtContent.Text = smsLog.MessageContent;
        }
    }
}
