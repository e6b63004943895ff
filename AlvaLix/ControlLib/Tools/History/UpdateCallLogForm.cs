/*
 * Modal dialog that edits a call-log contact name. It is pre-filled with the current name, and the
 * caller reads ContactName after an OK result.
 */
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Skin;

namespace AlvaLix.ControlLib.Tools.History
{
    /// <summary>
    /// 修改通话记录的对方名称
    /// </summary>
    public class UpdateCallLogForm : BottomBarFormBase
    {
        private readonly TextBox txtName = new TextBox();

        public UpdateCallLogForm(string contactName)
        {
            Text = "修改姓名";
            ClientSize = new Size(300, 130);
            IsResize = false;
            FormSystemBtnSet = FormSystemBtn.Close;
            Label label = new Label { Text = "姓名：", Location = new Point(12, 46), AutoSize = true };
            txtName.SetBounds(60, 42, 224, 21);
            txtName.MaxLength = 50;
            txtName.Text = contactName;
            // The buttons carry DialogResult values, so clicking one closes the modal dialog with
            // OK or Cancel without any handler. AcceptButton and CancelButton map Enter and Esc to
            // the same buttons.
            Button btnOK = new Skin.ButtonBase { Text = "确定(&O)", Location = new Point(128, 98), Size = new Size(75, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Skin.ButtonBase { Text = "取消(&C)", Location = new Point(210, 98), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { label, txtName, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        public string ContactName
        {
            // The value is trimmed, so a name made only of spaces comes back as an empty string.
            // The caller must decide whether to accept it.
            get { return txtName.Text.Trim(); }
        }
    }
}
