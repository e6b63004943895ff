using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl.List
{
    /// <summary>
    /// 列表行：名称、号码/状态文字和右侧可单击的状态图标
    /// </summary>
    public class ListItemEx : UserControl
    {
        private readonly Label lblUserName = new Label();
        private readonly Label lblUserTel = new Label();
        private readonly PictureBox picStatus = new PictureBox();

        public event EventHandler ItemClick;
        public event EventHandler StatusImgClick;

        public ListItemEx(string userName, string userTel, Image statusImg, string tip)
        {
            Height = 24;
            CustomizeFontColor = Color.Black;
            lblUserName.AutoSize = true;
            lblUserName.Location = new Point(4, 5);
            lblUserName.Text = userName;
            lblUserTel.AutoSize = true;
            lblUserTel.Text = userTel;
            lblUserTel.Top = 5;
            picStatus.Size = new Size(20, 20);
            picStatus.SizeMode = PictureBoxSizeMode.CenterImage;
            picStatus.Image = statusImg;
            picStatus.Dock = DockStyle.Right;
            picStatus.Cursor = Cursors.Hand;
            new ToolTip().SetToolTip(picStatus, tip);
            picStatus.Click += delegate { if (StatusImgClick != null) StatusImgClick(this, EventArgs.Empty); };
            Controls.AddRange(new Control[] { lblUserName, lblUserTel, picStatus });
            foreach (Control c in new Control[] { this, lblUserName, lblUserTel })
            {
                c.Click += delegate { if (ItemClick != null) ItemClick(this, EventArgs.Empty); };
                c.MouseEnter += delegate { BackColor = SystemColors.GradientInactiveCaption; };
                c.MouseLeave += delegate { if (!ClientRectangle.Contains(PointToClient(MousePosition))) BackColor = MouseLeaveColor; };
            }
        }

        /// <summary>
        /// 鼠标离开时恢复的底色
        /// </summary>
        public Color MouseLeaveColor { get; set; }

        /// <summary>
        /// 未选中时的文字颜色
        /// </summary>
        public Color CustomizeFontColor { get; set; }

        public string UserTel
        {
            get { return lblUserTel.Text; }
            set { lblUserTel.Text = value; }
        }

        /// <summary>
        /// 号码/状态文字放在名称之后
        /// </summary>
        public void SetUserTelLeft()
        {
            lblUserTel.Left = Math.Max(120, lblUserName.Right + 10);
        }

        public void SetTextColor(Color color)
        {
            lblUserName.ForeColor = color;
            lblUserTel.ForeColor = color;
        }
    }
}
