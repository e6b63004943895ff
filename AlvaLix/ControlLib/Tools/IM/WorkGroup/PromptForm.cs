/*
 * Confirmation box for display inside a mask layer. Each button stores its choice in Result and
 * closes the form, so a FormClosed handler can read Result together with the caller's Data.
 */
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Skin;

namespace AlvaLix.ControlLib.Tools.IM.WorkGroup
{
    /// <summary>
    /// 显示在遮罩层中的确认框：Result 为用户的选择，Data 带回调用者交给它的对象
    /// </summary>
    public class PromptForm : NarrowTopFormBase
    {
        public PromptForm(string title, string message, MessageBoxIcon icon, object data)
        {
            Data = data;
            // Result starts as Cancel, so closing from the title-bar button reads as a cancel.
            Result = DialogResult.Cancel;
            Text = title;
            ClientSize = new Size(280, 130);
            FormSystemBtnSet = FormSystemBtn.CloseBtn;
            PictureBox picIcon = new PictureBox();
            picIcon.SetBounds(14, 36, 32, 32);
            // Warning and Error get their system icons; Exclamation, Hand and Stop share those
            // enum values and match too. Every other value, including None and Question, shows the
            // information icon.
            picIcon.Image = (icon == MessageBoxIcon.Warning ? SystemIcons.Warning : icon == MessageBoxIcon.Error ? SystemIcons.Error : SystemIcons.Information).ToBitmap();
            Label lblMessage = new Label();
            lblMessage.SetBounds(54, 36, 216, 50);
            lblMessage.Text = message;
            Controls.Add(picIcon);
            Controls.Add(lblMessage);
            // Both buttons sit on row y 96 inside the 280x130 client area, with OK to the left of
            // Cancel.
            AddButton("确定", 112, DialogResult.OK);
            AddButton("取消", 196, DialogResult.Cancel);
        }

        public DialogResult Result { get; private set; }

        public object Data { get; private set; }

        /// <summary>
        /// 作为子窗体显示时的背景色
        /// </summary>
        public Color MdiBackColor
        {
            get { return BackColor; }
            set { BackColor = value; }
        }

        private void AddButton(string text, int left, DialogResult result)
        {
            Skin.ButtonBase button = new Skin.ButtonBase();
            button.Text = text;
            button.SetBounds(left, 96, 75, 23);
            // Result is set before Close, so it already holds the choice when the closing events
            // run.
            button.Click += delegate { Result = result; Close(); };
            Controls.Add(button);
        }
    }
}
