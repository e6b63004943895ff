/*
 * Lets the user change their login password. The OK button calls Modify, which checks the new
 * entry against the confirm entry and the old entry against the stored account password. It then
 * sends a jabber:iq:register set IQ carrying the user name and the new password. Only when sending
 * throws no exception is the stored password replaced and the login info saved. Any returned text
 * is shown as a warning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;
using AlvaLix.Common;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Setting;
using AlvaLix.Skin;

namespace AlvaLix.Tools.IM
{
    /// <summary>
    /// 修改登录密码：核对原密码后以 jabber:iq:register 请求服务器更改，记住的密码随之更新
    /// </summary>
    public class ModifyPasswordForm : BottomBarFormBase
    {
        private readonly TextBox txtOld = new TextBox();
        private readonly TextBox txtNew = new TextBox();
        private readonly TextBox txtConfirm = new TextBox();

        public ModifyPasswordForm()
        {
            Text = "修改密码";
            ClientSize = new Size(320, 190);
            IsResize = false;
            FormSystemBtnSet = FormSystemBtn.Close;
            StartPosition = FormStartPosition.CenterScreen;
            AddRow("原密码：", txtOld, 45);
            AddRow("新密码：", txtNew, 75);
            AddRow("确认新密码：", txtConfirm, 105);
            Button btnOK = new Skin.ButtonBase { Text = "确定(&O)", Location = new Point(150, 158), Size = new Size(75, 23) };
            Button btnCancel = new Skin.ButtonBase { Text = "取消(&C)", Location = new Point(232, 158), Size = new Size(75, 23) };
            btnOK.Click += delegate
            {
                string error = Modify(txtOld.Text, txtNew.Text, txtConfirm.Text);
                // A non-null result is an error text, so the form stays open for another try.
                if (error != null)
                {
                    MessageBoxHelper.ShowWarning(this, error);
                    return;
                }
                MessageBoxHelper.ShowInformation(this, "密码修改成功！");
                Close();
            };
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new System.Windows.Forms.Control[] { btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void AddRow(string text, TextBox textBox, int top)
        {
            Controls.Add(new Label { Text = text, Location = new Point(12, top + 4), AutoSize = true });
            textBox.SetBounds(100, top, 200, 21);
            textBox.PasswordChar = '*';
            Controls.Add(textBox);
        }

        /// <summary>
        /// 修改密码，成功返回 null，否则返回原因
        /// </summary>
        public string Modify(string oldPassword, string newPassword, string confirmPassword)
        {
            LocalAccount account = ManagerFacade.SessionManager.Account;
            // Checks run in this order: empty new password, mismatch, wrong old password. For
            // example, a wrong old password with an empty new one reports the empty-new message
            // first.
            if (string.IsNullOrEmpty(newPassword))
            {
                return AppMessage.GetMessage(Resources.MSG155);
            }
            if (newPassword != confirmPassword)
            {
                return "两次输入的新密码不一致！";
            }
            // The old password is compared with the copy kept in the local account, so this check
            // needs no server round trip.
            if (oldPassword != account.Password)
            {
                return "原密码不正确！";
            }
            IQ iq = new IQ(IqType.set);
            Element query = new Element("query", null, "jabber:iq:register");
            query.AddChild(new Element("username", account.UserName));
            query.AddChild(new Element("password", newPassword));
            iq.Query = query;
            try
            {
                ManagerFacade.SessionManager.Session.SendIq(iq);
            }
            catch (Exception ex)
            {
                // Failure here means SendIq threw, and the exception's message is appended to the
                // failure text.
                return "修改密码失败：" + ex.Message;
            }
            // The local copy changes only after the request went out, so later old-password checks
            // and the saved login use the new password.
            account.Password = newPassword;
            ManagerFacade.SystemManager.SaveLoginInfo(account);
            return null;
        }
    }
}
