using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// 图片按钮：鼠标进入、离开时切换背景图，可在 TextLocation 处显示文字 Texts，单击时触发 ButtonClick。
    /// </summary>
    [DefaultEvent("ButtonClick")]
    public class ButtonExt : UserControl
    {
        private string texts = string.Empty;
        private Point textLocation;
        private bool textVisible = true;

        public event EventHandler ButtonClick;

        public ButtonExt()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            Cursor = Cursors.Hand;
        }

        public Image MouseEnterImg { get; set; }

        public Image MouseLeaveImg { get; set; }

        public string Texts
        {
            get { return texts; }
            set { texts = value ?? string.Empty; Invalidate(); }
        }

        public Point TextLocation
        {
            get { return textLocation; }
            set { textLocation = value; Invalidate(); }
        }

        public bool TextVisible
        {
            get { return textVisible; }
            set { textVisible = value; Invalidate(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (MouseEnterImg != null) BackgroundImage = MouseEnterImg;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ShowNormalImage();
        }

        protected virtual void ShowNormalImage()
        {
            if (MouseLeaveImg != null) BackgroundImage = MouseLeaveImg;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Enabled && ButtonClick != null) ButtonClick(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (textVisible && texts.Length > 0)
            {
                TextRenderer.DrawText(e.Graphics, texts, Font, textLocation, Enabled ? ForeColor : SystemColors.GrayText);
            }
        }
    }

    /// <summary>
    /// 选项卡式图片按钮：Selected 时显示 SelectImg
    /// </summary>
    public class ButtonTab : ButtonExt
    {
        private bool selected;

        public Image SelectImg { get; set; }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; ShowNormalImage(); }
        }

        protected override void ShowNormalImage()
        {
            if (selected && SelectImg != null) BackgroundImage = SelectImg;
            else base.ShowNormalImage();
        }
    }

    /// <summary>
    /// 平面图片按钮
    /// </summary>
    public class PictureButton : Button
    {
        public PictureButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackColor = Color.Transparent;
            Size = new Size(24, 24);
        }
    }

    /// <summary>
    /// 可设置是否显示下划线的链接标签
    /// </summary>
    public class LinkLabelEx : LinkLabel
    {
        public bool ShowUnderline
        {
            get { return LinkBehavior != LinkBehavior.NeverUnderline; }
            set { LinkBehavior = value ? LinkBehavior.AlwaysUnderline : LinkBehavior.NeverUnderline; }
        }
    }
}
