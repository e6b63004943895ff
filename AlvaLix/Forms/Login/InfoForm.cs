/*
 * Shows a fixed-size dialog with only a close button, telling the user to ask their organisation's
 * administrator to reset a forgotten password, with a single OK button.
 */
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Skin;

namespace AlvaLix.Forms.Login
{
    /// <summary>
    /// 找回密码说明
    /// </summary>
    public class InfoForm : NormalFormBase
    {
        public InfoForm()
        {
            Text = "找回密码";
            BackColor = Color.FromArgb(19, 174, 233);
            FormSystemBtnSet = FormSystemBtn.Close;
            IsResize = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 150);
            Label info = new Label { Text = "忘记密码时，请联系本单位的系统管理员重置密码。", Location = new Point(2, 30), Size = new Size(296, 80), BackColor = Color.White, Padding = new Padding(10), TextAlign = ContentAlignment.MiddleCenter };
            // DialogResult OK makes a click close the dialog when it is shown modally.
            AlvaLix.Skin.ButtonBase btnOk = new AlvaLix.Skin.ButtonBase { Text = "确定", Location = new Point(112, 118), Size = new Size(75, 25), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { info, btnOk });
            // Enter presses OK.
            AcceptButton = btnOk;
        }
    }
}
