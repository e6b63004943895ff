/*
 * Builds borderless WinForms windows that draw their own skin: a nine-slice background image
 * stretched over the client area, an icon, a title, and label-based close, maximize and minimize
 * buttons. Property setters store a value and then either repaint or re-lay the buttons, so
 * changes show at once. The mouse handlers share the drag fields: a left press records the start,
 * moves either relocate or resize the form, and release ends it. The derived bases differ only in
 * margins, title and icon positions, button set, resizing, start position, and a painted bottom
 * strip.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.Skin
{
    /// <summary>
    /// 系统按钮
    /// </summary>
    public enum FormSystemBtn
    {
        /// <summary>
        /// Shows minimize, maximize and close; as the first member it is also the value a new form
        /// starts with.
        /// </summary>
        SystemAll,
        /// <summary>
        /// Hides every system button, including close.
        /// </summary>
        SystemNo,
        btnMiniAndbtnClose,
        Close,
        /// <summary>
        /// Close, CloseBtn and OnlyClose are one value, and it shows only the close button.
        /// </summary>
        CloseBtn = Close,
        OnlyClose = Close,
    }

    /// <summary>
    /// 自定义窗口：无边框，九宫格背景图，自绘标题、图标和系统按钮，拖动移动，右下角拖动改变大小。
    /// </summary>
    public class AllFormBase : Form
    {
        /// <summary>
        /// Drawn under everything else in OnPaint; when null, only the back color shows.
        /// </summary>
        private Bitmap backlightImg;
        /// <summary>
        /// Holds four margins, not a rectangle: FromLTRB(20, 40, 20, 10) stores them so that Left,
        /// Top, Right and Bottom read back 20, 40, 20 and 10, even though Width and Height come out
        /// as 0 and -30.
        /// </summary>
        private Rectangle backImgLTRB = Rectangle.FromLTRB(20, 40, 20, 10);
        private bool isResize = true;
        private FormSystemBtn formSystemBtnSet;
        private Point titleLocation = new Point(12, 12);
        private Point iconLocation = new Point(12, 12);
        /// <summary>
        /// dragStart is the mouse position in screen coordinates at the left press; sizeStart holds
        /// the form's starting Size when resizing, or its starting Location packed into a Size when
        /// moving.
        /// </summary>
        private Point dragStart;
        private Size sizeStart;
        private bool resizing;
        private readonly Label btnClose, btnMax, btnMini;
        /// <summary>
        /// Owns the tooltip, so Dispose releases it with the form.
        /// </summary>
        private IContainer skinComponents;
        protected ToolTip toolTip1;

        public AllFormBase()
        {
            skinComponents = new Container();
            toolTip1 = new ToolTip(skinComponents);
            FormBorderStyle = FormBorderStyle.None;
            // Turns on user painting with double buffering; ResizeRedraw repaints the whole form
            // on resize because the stretched background depends on the size.
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            // The buttons are created after toolTip1 because SystemButton registers their tips on
            // it.
            btnClose = SystemButton("×", "关闭", delegate { Close(); });
            btnMax = SystemButton("□", "最大化", delegate { ToggleMaximized(); });
            btnMini = SystemButton("_", "最小化", delegate { WindowState = FormWindowState.Minimized; });
        }

        /// <summary>
        /// Builds a transparent, bold 25x18 label that acts as a button, adds it to Controls and
        /// colors it from the current back color; placing it is left to LayoutSystemButtons.
        /// </summary>
        private Label SystemButton(string glyph, string tip, EventHandler click)
        {
            Label b = new Label();
            b.TextAlign = ContentAlignment.MiddleCenter;
            b.Cursor = Cursors.Hand;
            b.BackColor = Color.Transparent;
            b.ForeColor = SkinTextColor;
            b.Font = new Font(FontFamily.GenericSansSerif, 9F, FontStyle.Bold);
            b.Text = glyph;
            b.Size = new Size(25, 18);
            b.Click += click;
            toolTip1.SetToolTip(b, tip);
            Controls.Add(b);
            return b;
        }

        [Description("设置窗体光泽背景"), Category("窗口属性")]
        public Bitmap BacklightImg
        {
            get { return backlightImg; }
            set { backlightImg = value; Invalidate(); }
        }

        /// <summary>
        /// 背景图重绘边界：X=左, Y=上, Width=右, Height=下
        /// </summary>
        [Description("设置窗体光泽背景重绘边界，例如 10,10,10,10"), Category("窗口属性")]
        public Rectangle BacklightLTRB
        {
            // Repacks the margins as X=left, Y=top, Width=right, Height=bottom, and the setter
            // reverses this, so setting (10, 30, 10, 10) paints with left 10, top 30, right 10 and
            // bottom 10.
            get { return new Rectangle(backImgLTRB.Left, backImgLTRB.Top, backImgLTRB.Right, backImgLTRB.Bottom); }
            set { backImgLTRB = Rectangle.FromLTRB(value.X, value.Y, value.Width, value.Height); Invalidate(); }
        }

        [Description("是否允许改变窗口大小"), Category("窗口属性"), DefaultValue(true)]
        public bool IsResize
        {
            get { return isResize; }
            // Read only by InResizeGrip and the double-click check, so a change applies from the
            // next mouse event.
            set { isResize = value; }
        }

        [Description("系统按钮设置"), Category("窗口属性")]
        public FormSystemBtn FormSystemBtnSet
        {
            get { return formSystemBtnSet; }
            set { formSystemBtnSet = value; LayoutSystemButtons(); }
        }

        [Description("标题显示位置"), Category("窗口属性")]
        public Point TitleLocation
        {
            get { return titleLocation; }
            set { titleLocation = value; Invalidate(); }
        }

        [Description("窗体图标显示位置"), Category("窗口属性")]
        public Point IconLocation
        {
            get { return iconLocation; }
            set { iconLocation = value; Invalidate(); }
        }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        /// <summary>
        /// Places the visible buttons right to left from 6 pixels inside the right edge, skipping
        /// hidden ones so no gap is left. With SystemAll and a 400-wide client, close goes to x
        /// 369, maximize to 344 and minimize to 319, all at y 4. The entries of shown line up with
        /// buttons: close unless SystemNo, maximize only for SystemAll, minimize for SystemAll or
        /// btnMiniAndbtnClose.
        /// </summary>
        private void LayoutSystemButtons()
        {
            bool all = formSystemBtnSet == FormSystemBtn.SystemAll;
            bool[] shown = { formSystemBtnSet != FormSystemBtn.SystemNo, all, all || formSystemBtnSet == FormSystemBtn.btnMiniAndbtnClose };
            Label[] buttons = { btnClose, btnMax, btnMini };
            int x = ClientSize.Width - 6;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Visible = shown[i];
                if (!shown[i]) continue;
                x -= buttons[i].Width;
                buttons[i].Location = new Point(x, 4);
                // Keeps the buttons above controls that derived forms add later.
                buttons[i].BringToFront();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Layout runs before base.OnLoad so handlers of the Load event already see the buttons
            // in place.
            LayoutSystemButtons();
            base.OnLoad(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The buttons follow the right edge, so every size change, including maximize, re-lays
            // them.
            LayoutSystemButtons();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            if (backlightImg != null)
            {
                DrawNineSlice(g, backlightImg, ClientRectangle, backImgLTRB.Left, backImgLTRB.Top, backImgLTRB.Right, backImgLTRB.Bottom);
            }
            if (Icon != null && ShowIcon)
            {
                // The icon is drawn at a fixed 16x16, whatever its own size.
                g.DrawIcon(Icon, new Rectangle(iconLocation, new Size(16, 16)));
            }
            TextRenderer.DrawText(g, Text, Font, titleLocation, SkinTextColor);
        }

        /// <summary>
        /// 标题和系统按钮的颜色：浅色底用深色字，深色底用白字
        /// </summary>
        private Color SkinTextColor
        {
            // Brightness runs from 0 to 1, and anything above 0.6 counts as a light background:
            // white (1.0) gets dark gray text, while pure blue (0.5) gets white.
            get { return BackColor.GetBrightness() > 0.6f ? Color.FromArgb(40, 40, 40) : Color.White; }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            foreach (Label b in new Label[] { btnClose, btnMax, btnMini })
            {
                // The null check covers a back color change that comes before the constructor has
                // created all three buttons.
                if (b != null) b.ForeColor = SkinTextColor;
            }
        }

        /// <summary>
        /// Cuts the image and the destination into 3x3 cells at the margins and copies each cell:
        /// corners keep their size, edges stretch along one axis, and the center stretches along
        /// both. For a 60x60 image with margins 20, 40, 20, 10 on a 300x200 area, source columns
        /// split at 0, 20, 40, 60 and destination columns at 0, 20, 280, 300.
        /// </summary>
        private static void DrawNineSlice(Graphics g, Image img, Rectangle dest, int l, int t, int r, int b)
        {
            int[] sx = { 0, l, img.Width - r, img.Width }, sy = { 0, t, img.Height - b, img.Height };
            int[] dx = { dest.Left, dest.Left + l, dest.Right - r, dest.Right }, dy = { dest.Top, dest.Top + t, dest.Bottom - b, dest.Bottom };
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Rectangle d = Rectangle.FromLTRB(dx[i], dy[j], dx[i + 1], dy[j + 1]);
                    Rectangle s = Rectangle.FromLTRB(sx[i], sy[j], sx[i + 1], sy[j + 1]);
                    // Cells with no area are skipped, as happens when the area or the image is
                    // smaller than the margins.
                    if (d.Width > 0 && d.Height > 0 && s.Width > 0 && s.Height > 0)
                    {
                        g.DrawImage(img, d, s, GraphicsUnit.Pixel);
                    }
                }
            }
        }

        private void ToggleMaximized()
        {
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        private bool InResizeGrip(Point p)
        {
            // The grip is the bottom-right 8x8 pixel square, and it is active only when resizing
            // is allowed and the window is neither maximized nor minimized.
            return isResize && WindowState == FormWindowState.Normal && p.X >= ClientSize.Width - 8 && p.Y >= ClientSize.Height - 8;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            resizing = InResizeGrip(e.Location);
            // Screen coordinates are used because client coordinates shift with the form while it
            // is dragged.
            dragStart = Control.MousePosition;
            sizeStart = resizing ? Size : new Size(Location);
            // Capture keeps mouse moves arriving when the pointer runs ahead of the form and
            // leaves it.
            Capture = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // The resize cursor stays during a resize even if the pointer leaves the grip.
            Cursor = InResizeGrip(e.Location) || resizing ? Cursors.SizeNWSE : Cursors.Default;
            // Requiring Normal state means a maximized form cannot be dragged.
            if (!Capture || e.Button != MouseButtons.Left || WindowState != FormWindowState.Normal) return;
            // This is the offset since the press: a press at (500, 300) with the mouse now at
            // (530, 290) gives (30, -10), so a 400x300 form becomes 430x290, or a form at (100,
            // 100) moves to (130, 90).
            Size delta = new Size(Control.MousePosition.X - dragStart.X, Control.MousePosition.Y - dragStart.Y);
            if (resizing)
            {
                Size = sizeStart + delta;
            }
            else
            {
                Location = new Point(sizeStart.Width + delta.Width, sizeStart.Height + delta.Height);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Capture = false;
            resizing = false;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // Double-clicking the form surface toggles maximize only when the maximize button is
            // shown and resizing is allowed.
            if (formSystemBtnSet == FormSystemBtn.SystemAll && isResize)
            {
                ToggleMaximized();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && skinComponents != null)
            {
                skinComponents.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// 登录窗口基类
    /// </summary>
    public class LoginFormBase : AllFormBase
    {
        public LoginFormBase()
        {
            IsResize = false;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }

    /// <summary>
    /// 普通窗口基类
    /// </summary>
    public class NormalFormBase : AllFormBase
    {
        public NormalFormBase()
        {
            // Sets margins of left 10, top 30, right 10 and bottom 10 for the normal title bar
            // height.
            BacklightLTRB = new Rectangle(10, 30, 10, 10);
            TitleLocation = new Point(30, 8);
            IconLocation = new Point(10, 7);
        }
    }

    /// <summary>
    /// 窄标题栏窗口基类
    /// </summary>
    public class NarrowTopFormBase : AllFormBase
    {
        public NarrowTopFormBase()
        {
            // The top margin of 24 leaves a shorter title band than the 30 used by NormalFormBase.
            BacklightLTRB = new Rectangle(10, 24, 10, 10);
            TitleLocation = new Point(28, 5);
            IconLocation = new Point(8, 4);
        }

        /// <summary>
        /// 窗体作为子窗体显示时的位置
        /// </summary>
        public Point MdiLocation { get; set; }

        /// <summary>
        /// 窗体作为子窗体显示时的大小
        /// </summary>
        public Size MdiSize { get; set; }
    }

    /// <summary>
    /// 带底部按钮栏的窗口基类
    /// </summary>
    public class BottomBarFormBase : NormalFormBase
    {
        private const int BottomBarHeight = 40;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The strip covers the bottom 40 pixels of the client area; it is drawn after
            // base.OnPaint, so it lies over the background, title and icon.
            Rectangle bar = new Rectangle(0, ClientSize.Height - BottomBarHeight, ClientSize.Width, BottomBarHeight);
            // An alpha of 60 out of 255 makes the white strip mostly transparent.
            using (Brush b = new SolidBrush(Color.FromArgb(60, Color.White)))
            {
                e.Graphics.FillRectangle(b, bar);
            }
        }
    }

    /// <summary>
    /// 名片窗口基类：无系统按钮，不可改变大小
    /// </summary>
    public class CardFormBase : AllFormBase
    {
        public CardFormBase()
        {
            FormSystemBtnSet = FormSystemBtn.SystemNo;
            IsResize = false;
            // A manual start position leaves placement to the Location the caller sets.
            StartPosition = FormStartPosition.Manual;
        }
    }

    /// <summary>
    /// 软电话窗口基类
    /// </summary>
    public class SIPFormBase : Form
    {
    }
}
