using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Main.Workspace
{
    /// <summary>
    /// 面板切换条上的一栏：标题（单击引发 PanelClicks），右侧下拉箭头（单击弹出右键菜单）
    /// </summary>
    public class ColumnNavPanel : UserControl
    {
        private readonly Label titleLabel = new Label();
        private int dropdownImgWidth;

        public event EventHandler PanelClicks;

        public ColumnNavPanel()
        {
            titleLabel.Dock = DockStyle.Fill;
            titleLabel.TextAlign = ContentAlignment.MiddleCenter;
            titleLabel.BackColor = Color.Transparent;
            titleLabel.Click += delegate { if (PanelClicks != null) PanelClicks(this, EventArgs.Empty); };
            Controls.Add(titleLabel);
        }

        public string Title
        {
            get { return titleLabel.Text; }
            set { titleLabel.Text = value; }
        }

        public Image BackgroundDefaultImage { get; set; }

        public Image BackgroundSelectImage { get; set; }

        /// <summary>
        /// 右侧下拉箭头区域的宽度
        /// </summary>
        public int DropdownImgWidth
        {
            get { return dropdownImgWidth; }
            set { dropdownImgWidth = value; Padding = new Padding(0, 0, value, 0); }
        }

        public void SetSelected(bool selected, bool isMouseClick)
        {
            BackgroundImage = selected ? BackgroundSelectImage : BackgroundDefaultImage;
            titleLabel.Font = new Font(Font, selected ? FontStyle.Bold : FontStyle.Regular);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (ContextMenuStrip != null)
            {
                ContextMenuStrip.Show(this, new Point(0, Height));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ContextMenuStrip != null && dropdownImgWidth > 0)
            {
                int x = Width - dropdownImgWidth / 2, y = Height / 2;
                e.Graphics.FillPolygon(Brushes.DimGray, new Point[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 3) });
            }
        }
    }
}
