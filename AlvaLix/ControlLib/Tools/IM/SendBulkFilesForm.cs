/*
 * Dialog for sending files to several colleagues. Two list boxes, each with a button beside it,
 * collect recipients and file paths. The caller reads Colleagues and Files after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Common.Select;
using AlvaLix.ControlLib.Contact.Select;
using AlvaLix.Entities;
using AlvaLix.Resource.Properties;
using AlvaLix.Skin;

namespace AlvaLix.ControlLib.Tools.IM
{
    /// <summary>
    /// 群发文件：选择接收的同事和要发送的文件
    /// </summary>
    public class SendBulkFilesForm : BottomBarFormBase
    {
        private readonly ListBox lstColleagues = new ListBox();
        private readonly ListBox lstFiles = new ListBox();

        public SendBulkFilesForm()
        {
            Text = "群发文件";
            ClientSize = new Size(460, 380);
            StartPosition = FormStartPosition.CenterParent;
            // AddList places each list from top+20 to top+130. The recipient list spans 60–170 and
            // the file list 200–310, both above the bottom buttons at 348.
            AddList("接收人：", lstColleagues, 40, "选择...", SelectColleagues);
            AddList("文件：", lstFiles, 180, "添加...", AddFiles);
            lstColleagues.DisplayMember = "Name";
            // OK uses a handler instead of a button DialogResult, so Confirm can refuse to close
            // the form.
            Skin.ButtonBase btnOK = AddButton("确定(&O)", 290, delegate { Confirm(); });
            Skin.ButtonBase btnCancel = AddButton("取消(&C)", 372, delegate { DialogResult = DialogResult.Cancel; });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public List<IColleague> Colleagues
        {
            // Each getter builds a new list, so editing it does not change the list box. Cast
            // throws if an item is not an IColleague (or, for Files, not a string).
            get { return lstColleagues.Items.Cast<IColleague>().ToList(); }
        }

        public List<string> Files
        {
            get { return lstFiles.Items.Cast<string>().ToList(); }
        }

        private void AddList(string text, ListBox list, int top, string buttonText, EventHandler click)
        {
            Label label = new Label();
            label.Text = text;
            label.SetBounds(12, top, 80, 16);
            list.SetBounds(12, top + 20, 350, 110);
            list.HorizontalScrollbar = true;
            Button button = new Skin.ButtonBase();
            button.Text = buttonText;
            button.SetBounds(370, top + 20, 75, 23);
            button.Click += click;
            Controls.Add(label);
            Controls.Add(list);
            Controls.Add(button);
        }

        private Skin.ButtonBase AddButton(string text, int left, EventHandler click)
        {
            Skin.ButtonBase button = new Skin.ButtonBase();
            button.Text = text;
            // This places buttons 32 pixels above the client bottom (380 - 32 = 348), so it must
            // run after ClientSize is assigned in the constructor.
            button.SetBounds(left, ClientSize.Height - 32, 75, 23);
            button.Click += click;
            Controls.Add(button);
            return button;
        }

        private void SelectColleagues(object sender, EventArgs e)
        {
            // Filling the recipient list is left to FormUtil, with this form as owner.
            FormUtil.SelectColleaguesInto(lstColleagues, this);
        }

        private void AddFiles(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Paths already in the list are skipped, compared as exact strings, so
                    // choosing the same file again adds it once.
                    lstFiles.Items.AddRange(dialog.FileNames.Where(f => !lstFiles.Items.Contains(f)).ToArray());
                }
            }
        }

        private void Confirm()
        {
            // With no recipients, the resource message is shown and the form stays open.
            if (lstColleagues.Items.Count == 0)
            {
                MessageBoxHelper.ShowInformation(this, Resources.MSG078);
                return;
            }
            // With recipients but no files, nothing happens and the form stays open without a
            // message.
            if (lstFiles.Items.Count > 0)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
