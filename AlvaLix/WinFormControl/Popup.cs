using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// 弹出层：把一个控件作为下拉内容显示
    /// </summary>
    public class Popup : ToolStripDropDown
    {
        public Popup(Control content)
        {
            ToolStripControlHost host = new ToolStripControlHost(content);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            host.AutoSize = false;
            host.Size = content.Size;
            Padding = Padding.Empty;
            Items.Add(host);
        }
    }

    /// <summary>
    /// 屏幕右下角的提示窗口，数秒后自动关闭；单击内容触发 OnContentTitleClicked
    /// </summary>
    public class NotiFerForm : Form
    {
        private readonly PictureBox picture = new PictureBox();
        private readonly Label lblTitle = new Label();
        private readonly LinkLabel lblContent = new LinkLabel();
        private readonly Timer closeTimer = new Timer();

        public event EventHandler OnContentTitleClicked;

        public NotiFerForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.White;
            ClientSize = new Size(250, 110);
            picture.SetBounds(10, 35, 48, 48);
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            lblTitle.SetBounds(10, 8, 230, 20);
            lblTitle.Font = new Font(Font, FontStyle.Bold);
            lblContent.SetBounds(66, 35, 174, 65);
            lblContent.LinkClicked += delegate
            {
                if (OnContentTitleClicked != null) OnContentTitleClicked(this, EventArgs.Empty);
                Close();
            };
            Controls.AddRange(new Control[] { picture, lblTitle, lblContent });
            closeTimer.Interval = 8000;
            closeTimer.Tick += delegate { Close(); };
        }

        public void Show(string title, string content, Image image)
        {
            Text = title;
            lblTitle.Text = title;
            lblContent.Text = content;
            picture.Image = image;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 2, area.Bottom - Height - 2);
            Show();
            closeTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) closeTimer.Dispose();
            base.Dispose(disposing);
        }
    }
}
