using System;
using System.Drawing;
using System.Windows.Forms;
using agsXMPP;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services;
using AlvaLix.Skin;
using ButtonBase = AlvaLix.Skin.ButtonBase;

namespace AlvaLix.Main
{
    /// <summary>
    /// 添加好友：按帐号向对方发出好友请求（附言随请求发出）
    /// </summary>
    public class AddFriendsForm : NormalFormBase
    {
        private static AddFriendsForm instance;
        private readonly TextBox accountTextBox = new TextBox();
        private readonly TextBox reasonTextBox = new TextBox { Multiline = true };
        private IColleague colleague;

        public static AddFriendsForm Instance
        {
            get
            {
                // A closed non-modal form is disposed and cannot be shown again, so a new instance
                // replaces it.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new AddFriendsForm();
                }
                return instance;
            }
        }

        private AddFriendsForm()
        {
            Text = AppMessage.GetMessage(Resources.MenuItemText24);
            ClientSize = new Size(320, 200);
            StartPosition = FormStartPosition.CenterScreen;
            accountTextBox.SetBounds(80, 40, 224, 22);
            reasonTextBox.SetBounds(80, 72, 224, 80);
            ButtonBase btnOK = new ButtonBase { Text = "确定(&O)", Bounds = new Rectangle(144, 166, 75, 24) };
            ButtonBase btnCancel = new ButtonBase { Text = "取消(&C)", Bounds = new Rectangle(229, 166, 75, 24) };
            btnOK.Click += btnOK_Click;
            btnCancel.Click += delegate { Close(); };
            Controls.AddRange(new Control[] {
                new Label { Text = "帐号:", AutoSize = true, BackColor = Color.Transparent, Location = new Point(16, 44) },
                new Label { Text = "附言:", AutoSize = true, BackColor = Color.Transparent, Location = new Point(16, 76) },
                accountTextBox, reasonTextBox, btnOK, btnCancel });
        }

        /// <summary>
        /// 要添加的同事，填入其帐号
        /// </summary>
        public IColleague Colleague
        {
            get { return colleague; }
            set
            {
                colleague = value;
                // A null colleague, or one without a chatter, clears the field instead of keeping
                // the previous account.
                accountTextBox.Text = value == null || value.Chatter == null ? string.Empty : value.Chatter.Jid.User;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string account = accountTextBox.Text.Trim();
            if (account.Length == 0)
            {
                MessageBoxHelper.ShowWarning(this, AppMessage.GetMessage(Resources.MSG038));
                return;
            }
            Jid myJid = ManagerFacade.SessionManager.Myself.Jid;
            // An account without '@' is taken as a user on the current user's own server, e.g.
            // "abc" becomes "abc@" followed by that server.
            Jid jid = new Jid(account.Contains("@") ? account : account + "@" + myJid.Server);
            // Bare JIDs are compared so that a resource part on either side cannot let the user
            // add themselves.
            if (jid.Bare == myJid.Bare)
            {
                MessageBoxHelper.ShowWarning(this, "不能添加自己为好友！");
                return;
            }
            IChatter chatter = Entities.Impl.Chatter.FindChatter(jid.Bare, false);
            // The display name falls back from the preset colleague, to a known chatter's
            // nickname, to the user part of the JID.
            string nickName = colleague != null ? colleague.Name : chatter != null ? chatter.Nickname : jid.User;
            // Only the account is validated; the trimmed reason may be empty.
            ManagerFacade.FriendManager.RequestAddAsFriend(jid, nickName, null, reasonTextBox.Text.Trim());
            Close();
        }
    }
}
