/*
 * Settings page for the signed-in user's profile. Three labels show fixed details, and four text
 * boxes hold editable contact fields; AddRow lays out each row and wires it so any text change
 * marks the page changed. When the page is not changed, Excute does nothing. Otherwise it copies
 * the trimmed box texts into mySelfChatter and asks the profile manager to upload them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Services;

namespace AlvaLix.Common.Setup.Self
{
    /// <summary>
    /// 个人资料：姓名、帐号、部门只读；分机、手机、短号、邮箱保存到服务器
    /// </summary>
    public class MyselfInfoControl : SetupPageBase
    {
        private readonly TextBox txtTelephoneExt = new TextBox();
        private readonly TextBox txtMobile = new TextBox();
        private readonly TextBox txtShortNO = new TextBox();
        private readonly TextBox txtEmail = new TextBox();

        /// <summary>
        /// Builds no rows; only the titled constructor adds the controls.
        /// </summary>
        public MyselfInfoControl()
        {
        }

        public MyselfInfoControl(string title)
            : base(title)
        {
            AddRow("姓名：", new Label { Text = mySelfChatter.Name }, 0);
            AddRow("帐号：", new Label { Text = mySelfChatter.UserName }, 1);
            AddRow("部门：", new Label { Text = mySelfChatter.DepartmentName }, 2);
            AddRow("分机：", txtTelephoneExt, 3).Text = mySelfChatter.TelephoneExt;
            AddRow("手机：", txtMobile, 4).Text = mySelfChatter.Mobile;
            AddRow("短号：", txtShortNO, 5).Text = mySelfChatter.ShortNO;
            AddRow("邮箱：", txtEmail, 6).Text = mySelfChatter.Email;
            CheckForIllegalCrossThreadCalls = false;
        }

        private Control AddRow(string text, Control control, int row)
        {
            // Rows are 30 px apart, and each caption sits 4 px below the top of its box. For
            // example, row 6 puts the caption at y 232 and the box at 228.
            Controls.Add(new Label { Text = text, Location = new Point(20, 52 + row * 30), AutoSize = true });
            control.SetBounds(80, 48 + row * 30, 220, 21);
            control.TextChanged += delegate { IsChanged = true; };
            Controls.Add(control);
            return control;
        }

        public override bool Excute(ref string errorMsg)
        {
            if (!IsChanged)
            {
                return true;
            }
            try
            {
                mySelfChatter.TelephoneExt = txtTelephoneExt.Text.Trim();
                mySelfChatter.Mobile = txtMobile.Text.Trim();
                mySelfChatter.ShortNO = txtShortNO.Text.Trim();
                mySelfChatter.Email = txtEmail.Text.Trim();
                ManagerFacade.MyProfileManager.UpdateMySelfInfo();
                IsChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                // IsChanged stays true on failure, so the next save attempts the upload again.
                errorMsg = ex.Message;
                return false;
            }
        }
    }
}
