using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Skin;

namespace AlvaLix.Main
{
    /// <summary>
    /// 关于：产品名称和版本
    /// </summary>
    public class AboutForm : NormalFormBase
    {
        public AboutForm()
            : this("关于" + ApplicationInfo.Title, ApplicationInfo.ProductName + "\n\n版本 " + ApplicationInfo.ProductVersion)
        {
        }

        /// <summary>
        /// Protected so a subclass can reuse this layout with its own title and message.
        /// </summary>
        protected AboutForm(string title, string message)
        {
            Text = title;
            ClientSize = new Size(320, 160);
            IsResize = false;
            FormSystemBtnSet = FormSystemBtn.Close;
            StartPosition = FormStartPosition.CenterParent;
            Label label = new Label { Text = message, TextAlign = ContentAlignment.MiddleCenter };
            label.SetBounds(12, 36, 296, 80);
            Button btnOK = new Skin.ButtonBase { Text = "确定(&O)", Location = new Point(233, 126), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { label, btnOK });
            // The one button answers both Enter and Esc, so either key closes the dialog with OK.
            AcceptButton = CancelButton = btnOK;
        }
    }
}
