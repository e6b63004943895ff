/*
 * Call screen with three stacked labels: contact name in 12pt bold, company, and call status. Each
 * label is set only through its own setter.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Tools.VOIP.Control
{
    /// <summary>
    /// 通话屏幕：显示对方名称、公司和通话状态
    /// </summary>
    public class PhoneScreenControl : UserControl
    {
        /// <summary>
        /// The labels are built in field initializers, which run before the constructor body adds
        /// them. AutoSize lets each label grow with its text.
        /// </summary>
        private readonly Label lb_callName = new Label { AutoSize = true, Location = new Point(10, 10), Font = new Font(SystemFonts.DefaultFont.FontFamily, 12F, FontStyle.Bold) };
        private readonly Label lb_companyName = new Label { AutoSize = true, Location = new Point(10, 38) };
        private readonly Label lb_callStatus = new Label { AutoSize = true, Location = new Point(10, 60) };

        public PhoneScreenControl()
        {
            Controls.AddRange(new System.Windows.Forms.Control[] { lb_callName, lb_companyName, lb_callStatus });
        }

        public void SetCallName(string name) { lb_callName.Text = name; }
        public void SetCompanyName(string name) { lb_companyName.Text = name; }
        public void SetCallStatus(string status) { lb_callStatus.Text = status; }
    }
}
