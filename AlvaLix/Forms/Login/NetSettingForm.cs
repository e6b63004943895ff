/*
 * Hosts a NetSettingControl in a fixed-size dialog. OK applies the settings only when the control
 * reports a change and keeps the dialog open on failure, while Cancel closes it without applying
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Main;
using AlvaLix.Skin;

namespace AlvaLix.Forms.Login
{
    /// <summary>
    /// 网络设置窗口（登录窗口打开）
    /// </summary>
    public class NetSettingForm : NormalFormBase
    {
        private readonly NetSettingControl netSettingControl = new NetSettingControl();

        public NetSettingForm()
        {
            Text = "网络设置";
            BackColor = Color.FromArgb(19, 174, 233);
            FormSystemBtnSet = FormSystemBtn.Close;
            IsResize = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(424, 290);
            netSettingControl.Location = new Point(2, 30);
            netSettingControl.BackColor = Color.White;
            AlvaLix.Skin.ButtonBase btnOk = new AlvaLix.Skin.ButtonBase { Text = "确定", Location = new Point(250, 255), Size = new Size(75, 25) };
            AlvaLix.Skin.ButtonBase btnCancel = new AlvaLix.Skin.ButtonBase { Text = "取消", Location = new Point(335, 255), Size = new Size(75, 25), DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so the form stays open until btnOk_Click decides.
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[] { netSettingControl, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string errorMsg = null;
            // Unchanged settings skip Excute and close at once; a failed Excute shows the message
            // it returned and keeps the dialog open.
            if (netSettingControl.IsChanged && !netSettingControl.Excute(ref errorMsg))
            {
                MessageBoxHelper.ShowFailure(this, errorMsg);
                return;
            }
            // Setting DialogResult closes the dialog when it is shown modally.
            DialogResult = DialogResult.OK;
        }
    }
}
