/*
 * Shows a small dialog that either creates a personal contact group or renames an existing one,
 * depending on whether the constructor receives a group. The constructor builds the title, text
 * box and buttons. The save handler checks the trimmed name, then calls the private group
 * manager's Create or Save, and closes the form only when that call succeeds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Resource;
using AlvaLix.Resource.Properties;
using AlvaLix.Services.Contact;
using AlvaLix.Skin;
using AlvaLix.Xmpp.Exceptions;
using ButtonBase = AlvaLix.Skin.ButtonBase;

namespace AlvaLix.ControlLib.Contact.Private
{
    /// <summary>
    /// 新建（group 为 null）或重命名个人联系人分组
    /// </summary>
    public class PrivateGroupForm : BottomBarFormBase, ISingletonForm
    {
        /// <summary>
        /// Null means create mode; otherwise this is the group whose Id is passed to Save.
        /// </summary>
        private readonly IPrivateContactGroup group;
        private readonly TextBox nameTextBox = new TextBox();

        public PrivateGroupForm(IPrivateContactGroup group)
        {
            this.group = group;
            // In rename mode the title appends the current group name after "-->".
            Text = group == null ? AppMessage.GetMessage(Resources.MenuItemText29) : AppMessage.GetMessage(Resources.MenuItemText30) + "-->" + group.Name;
            ClientSize = new Size(300, 130);
            StartPosition = FormStartPosition.CenterScreen;
            Label label = new Label { Text = "分组名称:", AutoSize = true, BackColor = Color.Transparent, Location = new Point(20, 50) };
            nameTextBox.SetBounds(90, 46, 190, 22);
            nameTextBox.Text = group == null ? string.Empty : group.Name;
            ButtonBase btnSave = new ButtonBase { Text = "确定(&O)", Bounds = new Rectangle(120, 96, 75, 24) };
            ButtonBase btnClose = new ButtonBase { Text = "取消(&C)", Bounds = new Rectangle(205, 96, 75, 24) };
            btnSave.Click += btnSave_Click;
            btnClose.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { label, nameTextBox, btnSave, btnClose });
            AcceptButton = btnSave;
        }

        /// <summary>
        /// Exposes the edited group as the singleton key; it is null for a new group.
        /// </summary>
        public ISingletonObject SingletonObject
        {
            get { return group; }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string name = nameTextBox.Text.Trim();
            if (name.Length == 0)
            {
                MessageBoxHelper.ShowError(this, string.Format(Resources.MSG151, "分组名称"));
                return;
            }
            // Names must be 1 to 45 characters after trimming; a 46-character name shows the
            // length error and keeps the dialog open.
            if (name.Length > 45)
            {
                MessageBoxHelper.ShowError(this, string.Format(Resources.MSG148, "分组名称", 45));
                return;
            }
            try
            {
                if (group == null)
                {
                    ContactManagerFacade.PrivateContactGroupManager.Create(name);
                }
                else
                {
                    ContactManagerFacade.PrivateContactGroupManager.Save(group.Id, name);
                }
                // Reached only when Create or Save returned without throwing, so a failed save
                // leaves the dialog open for another try.
                Close();
            }
            catch (IqError err)
            {
                // A Conflict error gets a message naming the duplicate name, and other IqError
                // types show the error's own message. Exception types other than IqError are not
                // caught here.
                if (err.Type == IqErrorType.Conflict)
                {
                    MessageBoxHelper.ShowError(this, string.Format("【{0}】信息已经存在，保存失败！", name));
                }
                else
                {
                    MessageBoxHelper.ShowError(this, err.Message);
                }
            }
        }
    }
}
