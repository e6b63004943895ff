/*
 * Profile tab that shows the chatter's photo and a text block with name, signature, department,
 * position and contact details, filled once when the control loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// 聊天对象的名片：头像、姓名、签名、部门、职位和联系方式
    /// </summary>
    [ToolboxItem(false)]
    public class ChatCardControl : TabPageBase
    {
        private readonly PictureBox picPhoto = new PictureBox();
        private readonly Label lblInfo = new Label();

        public ChatCardControl()
        {
            Size = new Size(200, 360);
            picPhoto.SetBounds(8, 8, 64, 64);
            picPhoto.SizeMode = PictureBoxSizeMode.Zoom;
            lblInfo.SetBounds(8, 80, 184, 270);
            // Anchored on all sides, so the text area grows with the tab.
            lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(picPhoto);
            Controls.Add(lblInfo);
        }

        public override string Title
        {
            get { return "个人资料"; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            IChatter chatter = Chatter;
            // Without a chatter, the photo and text stay empty.
            if (chatter == null)
            {
                return;
            }
            picPhoto.Image = chatter.HeadPhoto;
            // The lines are joined with newlines. The nickname is added in parentheses only when
            // set, so name A with nickname B gives "A (B)". An empty line separates the signature
            // from the labeled fields.
            lblInfo.Text = string.Join(Environment.NewLine, new string[]
            {
                chatter.Name + (string.IsNullOrEmpty(chatter.Nickname) ? "" : " (" + chatter.Nickname + ")"),
                chatter.Signature,
                "",
                "部门：" + chatter.DepartmentName,
                "职位：" + chatter.PositionNames,
                "电话：" + chatter.Telephone,
                "手机：" + chatter.Mobile,
                "邮箱：" + chatter.Email
            });
        }
    }
}
