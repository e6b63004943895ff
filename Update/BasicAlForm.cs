/*
 * Provides a borderless WinForms window that draws its own frame, title and caption buttons.
 * DrawToBuffer paints the background and title into an off-screen BufferedGraphics buffer. It runs
 * in the constructor, on every resize and when some properties change, and OnPaint only copies
 * that buffer to the screen. WndProc intercepts non-client messages so the whole window is client
 * area, and it answers hit tests itself to give dragging and edge resizing. It also records the
 * size around maximize, minimize and restore in oldSize. SystemBtnSet shows the caption buttons or
 * parks them out of view according to FormSystemBtnSet, OnLoad mirrors that choice into the window
 * style bits, and every invalidation reapplies a rounded window region.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Update.Properties;

namespace Update
{
    public class BasicAlForm : Form
    {
        #region Events&Delegate&Variables


        /// <summary>
        /// Caption button bitmaps and the background image are taken from the resources for each
        /// form and released in Dispose.
        /// </summary>
        Bitmap closeBmp = Resources.btn_close;
        Bitmap minBmp = Resources.btn_mini;
        Bitmap maxBmp = Resources.btn_max;
        Bitmap restoreImg = Resources.btn_restore;
        Bitmap backImg = Resources.InCall_Bg;
        /// <summary>
        /// Nine-slice margins of the background image in pixels (left 20, top 40, right 20, bottom
        /// 10); DrawToBuffer keeps these corner and edge pieces at their size and stretches the
        /// rest.
        /// </summary>
        Rectangle backImgLTRB = Rectangle.FromLTRB(20, 40, 20, 10);
        /// <summary>
        /// Corner radius passed to CreateRoundRectRgn in SetReion.
        /// </summary>
        int _RgnRadius = 6;
        bool _IsResize = true;
        FormSystemBtn _FormSystemBtnSet;
        /// <summary>
        /// Window size saved before maximize or a first minimize and after each user resize;
        /// WndProc assigns it back when a restore command arrives.
        /// </summary>
        Size oldSize;
        #endregion



        /// <summary>
        /// Off-screen buffer that holds the finished frame; gp is the screen Graphics it was
        /// allocated against, and both are recreated on every resize.
        /// </summary>
        BufferedGraphicsContext context;
        BufferedGraphics grafx;
        Graphics gp;

        /// <summary>
        /// 系统按钮
        /// </summary>
        public enum FormSystemBtn
        {
            /// <summary>
            /// SystemAll shows minimize, maximize/restore and close; SystemNo hides all four; the
            /// other values show only the buttons their names list.
            /// </summary>
            SystemAll,
            SystemNo,
            btn_close,
            btn_miniAndbtn_close,
            btn_maxAndbtn_close,

        };
        #region Properties

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // grafx is still null when InitializeComponent assigns Text from inside the
                // constructor, so the redraw is skipped until the buffer exists.
                if (grafx != null && grafx.Graphics != null)
                {
                    DrawToBuffer(grafx.Graphics);
                }
            }
        }

        /// <summary>
        /// 背景图
        /// </summary>
        [Description("设置窗体光泽背景"), Category("窗口属性")]
        public Bitmap BacklightImg
        {
            get
            {
                return backImg;
            }
            set
            {
                backImg = value;
                if (grafx != null && grafx.Graphics != null)
                {
                    // Only the buffer is redrawn here; the screen shows the new image at the next
                    // paint.
                    if (this.backImg != null)
                    {
                        DrawToBuffer(grafx.Graphics);
                    }
                }
            }
        }

        /// <summary>
        /// 背景图框
        /// </summary>
        [Description("设置窗体光泽背景重绘边界，例如 10,10,10,10"), Category("窗口属性")]
        public Rectangle BacklightLTRB
        {
            get
            {
                // The rectangle is used as a holder for four numbers: X, Y, Width and Height carry
                // the left, top, right and bottom margins. The setter reads them back the same way
                // through FromLTRB, so 20,40,20,10 round-trips unchanged.
                return new Rectangle(this.backImgLTRB.Left, this.backImgLTRB.Top, this.backImgLTRB.Right, this.backImgLTRB.Bottom);
            }
            set
            {
                this.backImgLTRB = Rectangle.FromLTRB(value.X, value.Y, value.Width, value.Height);
                if (this.backImgLTRB != Rectangle.Empty)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 允许改变窗口大小
        /// </summary>
        [Description("是否允许改变窗口大小"),
        Category("窗口属性"), DefaultValue(true)]
        public bool IsResize
        {
            set
            {
                this._IsResize = value;
            }
            get
            {
                return this._IsResize;
            }
        }

        /// <summary>
        /// 系统按钮
        /// </summary>
        [Description("系统按钮设置"), Category("窗口属性")]
        public FormSystemBtn FormSystemBtnSet
        {
            set
            {
                this._FormSystemBtnSet = value;
                // Invalidate reapplies the region and repaints, but button placement is only
                // recomputed by SystemBtnSet, which runs on load and on resize.
                Invalidate();
            }
            get
            {
                return this._FormSystemBtnSet;
            }
        }


        /// <summary>
        /// 标题显示位置
        /// </summary>
        private Point titleLocation = new Point(12, 12);
        [Description("标题显示位置"), Category("窗口属性"), DefaultValue(true)]
        public Point TitleLocation
        {
            set
            {
                this.titleLocation = value;
                Invalidate();
            }
            get
            {
                return this.titleLocation;
            }
        }

        /// <summary>
        /// 图标显示位置
        /// </summary>
        private Point iconLocation = new Point(12, 12);
        [Description("窗体图标显示位置"), Category("窗口属性"), DefaultValue(true)]
        public Point IconLocation
        {
            set
            {
                this.iconLocation = value;
                Invalidate();
            }
            get
            {
                return this.iconLocation;
            }
        }

        /// <summary>
        /// 设置图标显示
        /// </summary>
        private bool iconIsVisible = true;
        [Description("图标是否可见"), DefaultValue(true), Category("窗口属性")]
        public bool IconIsVisible {
            set {
                this.iconIsVisible = value;

                Invalidate();
            }
            get {
                return this.iconIsVisible;
            }
        }

        /// <summary>
        /// 设置标题显示
        /// </summary>
        private bool titleIsVisible = true;
        [ Category("窗口属性"), DefaultValue(true),Description("标题是否可见")]
        public bool TitleIsVisible {
            set {   
                this.titleIsVisible = value;
                if (grafx != null && grafx.Graphics != null)
                {
                    if (!value)
                    {
                        DrawToBuffer(grafx.Graphics);
                    }
                }
            }
            get {
                return this.titleIsVisible;
            }
        }

        /// <summary>
        /// 设置标题显示颜色
        /// </summary>
        private Color titleColor = Color.White;
        [Category("窗口属性"), DefaultValue(true), Description("标题显示颜色")]
        public Color TitleColor
        {
            set
            {
                this.titleColor = value;
                Invalidate();
            }
            get
            {
                return this.titleColor;
            }
        }

        #endregion

        public BasicAlForm()
        {
            InitializeComponent();
            this.toolTip1.SetToolTip(this.btn_close, Resources.close);
            this.toolTip1.SetToolTip(this.btn_max, Resources.max);
            this.toolTip1.SetToolTip(this.btn_mini, Resources.mini);
            this.toolTip1.SetToolTip(this.btn_restore, Resources.restore);
            // User painting with AllPaintingInWmPaint and double buffering skips the background
            // erase, so everything on screen comes from OnPaint.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.UpdateStyles();
            // The limit is the primary screen's working area plus 10 px each way; for example, a
            // 1920x1040 working area allows up to 1930x1050.
            Size size = Screen.PrimaryScreen.WorkingArea.Size;
            this.MaximumSize = new Size(size.Width + 10, size.Height + 10);
            this.Resize += new EventHandler(BasicAlForm_Resize);

            //双缓冲
            context = BufferedGraphicsManager.Current;
            // A MaximumBuffer one pixel larger than the form lets Allocate use the context's own
            // buffer for a window-sized request; the limit is raised again on every resize.
            context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);

            if (gp == null)
            {
                gp = this.CreateGraphics();
            }
            // The first buffer covers the client rectangle and is drawn once here, so the first
            // OnPaint already has content.
            grafx = context.Allocate(gp, this.ClientRectangle);
            grafx.Graphics.Clear(this.BackColor);
            DrawToBuffer(grafx.Graphics);
        }

        protected override void OnLoad(EventArgs e)
        {
            this.SystemBtnSet();
            int dw = Win32.GetWindowLong(this.Handle, Win32.GWL_STYLE);
            // Adds WS_MINIMIZEBOX (0x00020000), WS_MAXIMIZEBOX (0x00010000) and WS_SYSMENU
            // (0x00080000) to match the visible buttons; SystemNo and btn_close leave the style as
            // it is.
            switch (_FormSystemBtnSet)
            {
                case FormSystemBtn.SystemAll:
                    dw |= 0x00020000 | 0x00080000; break;
                case FormSystemBtn.btn_miniAndbtn_close:
                    // & binds tighter than |, so the maximize bit is cleared first and then the
                    // minimize and system-menu bits are set.
                    dw = dw & ~0x00010000 | 0x00020000 | 0x00080000; break;
                case FormSystemBtn.btn_maxAndbtn_close:
                    dw |= 0x00010000 | 0x00080000; break;
            }
            if (_IsResize)
            {
                // WS_THICKFRAME (0x00040000) is added when resizing is allowed; this method never
                // removes it.
                dw |= 0x00040000;
            }
            // The style is written before base.OnLoad, so Load handlers already see it.
            Win32.SetWindowLong(this.Handle, Win32.GWL_STYLE, dw);
            base.OnLoad(e);
            if (!this.DesignMode)
            {
                Size scSize = Screen.PrimaryScreen.WorkingArea.Size;
                switch (this.StartPosition)
                {
                    case FormStartPosition.CenterParent:
                        // Without a ParentForm the form is centred in the primary screen's working
                        // area instead; for example, a 1920x1040 area and a 293x144 form give
                        // location (813, 448).
                        if (this.ParentForm != null)
                        {
                            this.Location = new Point(this.ParentForm.Location.X + (this.ParentForm.Width - this.Width) / 2
                                                    , this.ParentForm.Location.Y + (this.ParentForm.Height - this.Height) / 2);
                        }
                        else
                        {
                            this.Location = new Point((scSize.Width - this.Width) / 2
                                                    , (scSize.Height - this.Height) / 2);
                        }
                        break;
                    case FormStartPosition.CenterScreen:
                        this.Location = new Point((scSize.Width - this.Width) / 2
                                                    , (scSize.Height - this.Height) / 2);
                        break;
                }
            }
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // Each invalidation rebuilds the rounded region from the current client size, so a
            // size change also reshapes the window.
            this.SetReion();
            base.OnInvalidated(e);
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Painting only copies the prepared buffer; any visual change must go through
                // DrawToBuffer first.
                grafx.Render(e.Graphics);
            }
            catch { } 
        }
        
        /// <summary>
        /// 绘制到缓冲区
        /// </summary>
        /// <param name="g"></param>
        private void DrawToBuffer(Graphics g)
        {
            // Clearing to BackColor first means that without a background image the buffer is a
            // flat fill and no title is drawn.
            g.Clear(this.BackColor);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            if (this.backImg == null)
            {
                return;
            }
            // The image is cut into a 3x3 grid: corners keep their size, edges stretch along one
            // axis and the centre stretches both ways. Every piece is inset 4 px from the window
            // edge.
            int Left = this.backImgLTRB.Left;
            int Right = this.backImgLTRB.Right;
            int Top = this.backImgLTRB.Top;
            int Bottom = this.backImgLTRB.Bottom;
            int FormLeft = 4;
            int FormTop = 4;

            g.DrawImage(backImg
                , new Rectangle(FormLeft, FormTop, Left, Top)
                , 0, 0, Left, Top, GraphicsUnit.Pixel);
            // Example with the default margins and a 293 px wide form: the top-middle piece lands
            // at x 24 with width 293-20-20-8 = 245.
            g.DrawImage(backImg
                , new Rectangle(Left + FormLeft, FormTop, this.Width - Left - Right - (FormLeft * 2), Top)
                , Left, 0, backImg.Width - Left - Right, Top, GraphicsUnit.Pixel);
            g.DrawImage(backImg
                , new Rectangle(this.Width - Right - FormLeft, FormTop, Right, Top)
                , backImg.Width - Right, 0, Right, Top, GraphicsUnit.Pixel);

            // The middle row uses fixed 5 px side strips instead of the Left and Right margins;
            // with a 293 px form the centre piece starts at x 9 and is 293-10-8 = 275 wide.
            g.DrawImage(backImg
                , new Rectangle(FormLeft, Top + FormTop, 5, this.Height - Top - Bottom - (FormTop * 2))
                , 0, Top, 5, backImg.Height - Top - Bottom, GraphicsUnit.Pixel);
            g.DrawImage(backImg
                , new Rectangle(5 + FormLeft, Top + FormTop, this.Width - 10 - (FormLeft * 2), this.Height - Top - Bottom - (FormTop * 2))
                , 5, Top, backImg.Width - 10, backImg.Height - Top - Bottom, GraphicsUnit.Pixel);
            g.DrawImage(backImg
                , new Rectangle(this.Width - 5 - FormLeft, Top + FormTop, 5, this.Height - Top - Bottom - (FormTop * 2))
                , backImg.Width - 5, Top, 5, backImg.Height - Top - Bottom, GraphicsUnit.Pixel);

            // The bottom row mirrors the top row using the Bottom margin, ending 4 px above the
            // window's lower edge.
            g.DrawImage(backImg
                , new Rectangle(FormLeft, this.Height - Bottom - FormTop, Left, Bottom)
                , 0, backImg.Height - Bottom, Left, Bottom, GraphicsUnit.Pixel);
            g.DrawImage(backImg
                , new Rectangle(Left + FormLeft, this.Height - Bottom - FormTop, this.Width - Left - Right - (FormLeft * 2), Bottom)
                , Left, backImg.Height - Bottom, backImg.Width - Left - Right, Bottom, GraphicsUnit.Pixel);
            g.DrawImage(backImg
                , new Rectangle(this.Width - Right - FormLeft, this.Height - Bottom - FormTop, Right, Bottom)
                , backImg.Width - Right, backImg.Height - Bottom, Right, Bottom, GraphicsUnit.Pixel);

            // The title is drawn last, over the background at TitleLocation; the font and brush
            // are created for each redraw and released at the end.
            Font titleFont = new Font("Arical", 10.5f, FontStyle.Bold);
            Brush titleBrush = new SolidBrush(titleColor);

            if (this.Text != null && this.titleIsVisible)
            {
                g.DrawString(this.Text, titleFont
                    , titleBrush
                    , this.titleLocation.X, this.titleLocation.Y);
            }

            titleFont.Dispose();
            titleBrush.Dispose();
        }

        /// <summary>
        /// 框架消息处理
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            try
            {
                switch (m.Msg)
                {
                    case 0x00A3:    // 禁止双击非工作区，最大化
                        if (_FormSystemBtnSet == FormSystemBtn.btn_close || _FormSystemBtnSet == FormSystemBtn.btn_miniAndbtn_close || _FormSystemBtnSet == FormSystemBtn.SystemNo)
                            return;
                        break;
                    case 0x0112:    //系统消息  
                        // SC_MAXIMIZE (0xF030, also arriving as 0xF032): the current size is saved
                        // before the base handler maximizes the window.
                        if (m.WParam == (IntPtr)0xF030 || m.WParam == (IntPtr)0xF032)
                        {
                            oldSize = Size;    // 保存窗体最大化之前的尺寸
                        }
                        else if (m.WParam == (IntPtr)0xF120 || m.WParam == (IntPtr)0xF122)
                        {
                            // On a restore command (0xF120/0xF122) the saved size is assigned
                            // before the base handler runs.
                            Size = oldSize;
                        }
                        else if (m.WParam == (IntPtr)0xF020 || m.WParam == (IntPtr)0xF022)
                        {
                            // On a minimize command (0xF020/0xF022) the size is recorded only if
                            // no size has been saved yet.
                            if (oldSize.Width == 0)
                            {
                                oldSize = Size;
                            }
                        }
                        break;
                    // Returning without default handling leaves the client area equal to the whole
                    // window, so no system border or caption space is reserved.
                    case 0x0083:    //非用户窗口区
                        return;
                    // Non-client painting is suppressed completely; the visible frame comes only
                    // from DrawToBuffer.
                    case Win32.WM_NCPAINT:  //重绘非用户区 
                        return;
                    case Win32.WM_NCHITTEST:    //非用户区鼠标在客户区 
                        WM_NCHITTEST(ref m);
                        return;
                    // This message never reaches the default handler, so no system active or
                    // inactive frame is painted; Result is set to 1 only for wParam 0 and
                    // 0x00200000.
                    case 0x0086:    // 切换应用,激活无边框窗体,重绘窗体 
                        if (m.WParam == (IntPtr)0x0000)
                        {
                            m.Result = (IntPtr)0x0001;
                        }
                        if (m.WParam == (IntPtr)0x00200000)
                        {
                            m.Result = (IntPtr)0x0001;
                        }
                        return;
                    default:
                        base.WndProc(ref m);
                        return;
                }
                // Cases that break above continue to default processing here, while those that
                // return bypass it.
                base.WndProc(ref m);
            }
            catch (Exception) { }
        }

        private void BasicAlForm_Resize(object sender, EventArgs e)
        {
            // Reposition the buttons and raise the buffer limit, then replace both the screen
            // Graphics and the buffer, because the old ones were sized for the previous window.
            SystemBtnSet();
            context.MaximumBuffer = new Size(this.Width + 1, this.Height + 1);
            if (grafx != null)
            {
                grafx.Dispose();
                grafx = null;
            }
            if (gp != null) { gp.Dispose(); }
            gp = this.CreateGraphics();
            // Unlike the constructor, this buffer spans the full window size rather than
            // ClientRectangle.
            grafx = context.Allocate(gp, new Rectangle(0, 0, this.Width, this.Height));
            DrawToBuffer(grafx.Graphics);
            // Refresh repaints at once from the newly drawn buffer.
            this.Refresh();
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            oldSize = this.Size;    // 改变客户区大小后，保存当前窗体的尺寸
        }

        /// <summary>
        /// 系统按钮设置
        /// </summary>
        protected void SystemBtnSet()
        {
            // Visible buttons sit at y 6, measured from the right edge; hidden ones are parked at
            // y -20, fully above the window since they are 18 px high. For a 293 px form: close at
            // x 250, maximize or restore at 225, minimize at 200.
            switch (this._FormSystemBtnSet)
            {
                case FormSystemBtn.SystemAll:
                    {
                        this.btn_close.BackImg = this.closeBmp;
                        this.btn_close.Location = new Point(this.Width - 43, 6);
                        this.btn_mini.BackImg = this.minBmp;
                        this.btn_mini.Location = new Point(this.Width - 93, 6);
                        this.btn_max.BackImg = this.maxBmp;
                        this.btn_restore.BackImg = this.restoreImg;
                        // Maximize and restore share one slot, and WindowState decides which of
                        // the two is on screen.
                        if (this.WindowState == FormWindowState.Normal)
                        {
                            this.btn_max.Location = new Point(this.Width - 68, 6);
                            this.btn_restore.Location = new Point(this.Width - 68, -20);
                        }
                        else
                        {
                            this.btn_max.Location = new Point(this.Width - 68, -20);
                            this.btn_restore.Location = new Point(this.Width - 68, 6);
                        }
                        break;
                    }
                case FormSystemBtn.SystemNo:
                    {
                        this.btn_close.BackImg = this.closeBmp;
                        this.btn_close.Location = new Point(this.Width - 43, -20);
                        this.btn_max.BackImg = this.maxBmp;
                        this.btn_max.Location = new Point(this.Width - 68, -20);
                        this.btn_mini.BackImg = this.minBmp;
                        this.btn_mini.Location = new Point(this.Width - 93, -20);
                        this.btn_restore.BackImg = this.restoreImg;
                        this.btn_restore.Location = new Point(this.Width - 68, -20);
                        break;
                    }
                case FormSystemBtn.btn_close:
                    {
                        this.btn_close.BackImg = this.closeBmp;
                        this.btn_close.Location = new Point(this.Width - 43, 6);
                        this.btn_max.BackImg = this.maxBmp;
                        this.btn_max.Location = new Point(this.Width - 68, -20);
                        this.btn_mini.BackImg = this.minBmp;
                        this.btn_mini.Location = new Point(this.Width - 93, -20);
                        this.btn_restore.BackImg = this.restoreImg;
                        this.btn_restore.Location = new Point(this.Width - 68, -20);
                        break;
                    }
                case FormSystemBtn.btn_miniAndbtn_close:
                    {
                        this.btn_close.BackImg = this.closeBmp;
                        this.btn_close.Location = new Point(this.Width - 43, 6);
                        this.btn_mini.BackImg = this.minBmp;
                        // Without a maximize button, minimize moves into the maximize slot next to
                        // close.
                        this.btn_mini.Location = new Point(this.Width - 68, 6);
                        this.btn_max.BackImg = this.maxBmp;
                        this.btn_max.Location = new Point(this.Width - 68, -20);
                        this.btn_restore.BackImg = this.restoreImg;
                        this.btn_restore.Location = new Point(this.Width - 68, -20);
                        break;
                    }
                case FormSystemBtn.btn_maxAndbtn_close:
                    {
                        this.btn_close.BackImg = this.closeBmp;
                        this.btn_close.Location = new Point(this.Width - 43, 6);
                        this.btn_mini.BackImg = this.minBmp;
                        this.btn_mini.Location = new Point(this.Width - 93, -20);
                        this.btn_max.BackImg = this.maxBmp;
                        this.btn_restore.BackImg = this.restoreImg;
                        if (this.WindowState == FormWindowState.Normal)
                        {
                            this.btn_max.Location = new Point(this.Width - 68, 6);
                            this.btn_restore.Location = new Point(this.Width - 68, -20);
                        }
                        else
                        {
                            this.btn_max.Location = new Point(this.Width - 68, -20);
                            this.btn_restore.Location = new Point(this.Width - 68, 6);
                        }
                        break;
                    }

            }
        }

        /// <summary>
        /// 设置窗体默认形状
        /// </summary>
        protected void SetReion()
        {
            // The region runs from client point (5,5) to (width-4, height-4) with the 6 px radius;
            // for example, a 292x266 client gives (5,5) to (288,262), and everything outside it is
            // clipped from the window.
            int reg = Win32.CreateRoundRectRgn(5, 5, this.ClientRectangle.Width - 4, this.ClientRectangle.Height - 4, this._RgnRadius, this._RgnRadius);
            Win32.SetWindowRgn(this.Handle, reg, true);
        }

        /// <summary>
        /// 非客户区鼠标测试
        /// </summary>
        /// <param name="m"></param>
        private void WM_NCHITTEST(ref Message m)
        {
            // LParam packs the screen position into two 16-bit words, which are converted to
            // client coordinates before the tests.
            int lParam = m.LParam.ToInt32();
            Point mousePoint = new Point(Win32.LOWORD(lParam), Win32.HIWORD(lParam));
            mousePoint = this.PointToClient(mousePoint);
            // With resizing on, an 8 px band along each edge returns the resize hit codes (10
            // left, 11 right, 12 top, 15 bottom, 13/14/16/17 corners). Everything else returns 2,
            // the caption code, so the form can be dragged from any spot not covered by a child
            // control. For example, client point (3,3) gives 13, top-left.
            if (_IsResize)
            {
                if (mousePoint.X <= 8)
                {
                    if (mousePoint.Y <= 8)
                    {
                        m.Result = (IntPtr)13;
                    }
                    else if (mousePoint.Y > this.Height - 8)
                    {
                        m.Result = (IntPtr)16;
                    }
                    else
                    {
                        m.Result = (IntPtr)10;
                    }

                }
                else if (mousePoint.X >= this.Width - 8)
                {
                    if (mousePoint.Y <= 8)
                    {
                        m.Result = (IntPtr)14;
                    }
                    else if (mousePoint.Y >= this.Height - 8)
                    {
                        m.Result = (IntPtr)17;
                    }
                    else
                    {
                        m.Result = (IntPtr)11;
                    }
                }
                else if (mousePoint.Y <= 8)
                {
                    m.Result = (IntPtr)12;
                }
                else if (mousePoint.Y >= this.Height - 8)
                {
                    m.Result = (IntPtr)15;
                }
                else
                {
                    m.Result = (IntPtr)2;
                }
            }
            else
            {
                // Without resizing, every point counts as caption, so the window can only be
                // moved.
                m.Result = (IntPtr)2;
            }
        }

        #region 按钮事件
        private void btn_close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_mini_Click(object sender, EventArgs e)
        {
            // Minimize, maximize and restore are posted as WM_SYSCOMMAND, so they pass through the
            // system-command handling in WndProc.
            Win32.PostMessage(this.Handle, Win32.WM_SYSCOMMAND, Win32.SC_MINIMIZE, 0);
        }

        private void btn_max_Click(object sender, EventArgs e)
        {
            Win32.PostMessage(this.Handle, Win32.WM_SYSCOMMAND, Win32.SC_MAXIMIZE, 0);

        }

        private void btn_restore_Click(object sender, EventArgs e)
        {
            Win32.PostMessage(this.Handle, Win32.WM_SYSCOMMAND, Win32.SC_RESTORE, 0);
        }


        #endregion
        private void BasicAlForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            GC.Collect();
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // The resource bitmaps, the tooltip and the screen Graphics are released whether or
            // not disposing is true.
            if (closeBmp != null)
            {
                closeBmp.Dispose();
            }
            if (maxBmp != null)
            {
                maxBmp.Dispose();
            }
            if (minBmp != null)
            {
                minBmp.Dispose();
            }
            if (restoreImg != null)
            {
                restoreImg.Dispose();
            }
            if (backImg != null)
            {
                backImg.Dispose();
            }
            if (toolTip1 != null)
            {
                toolTip1.Dispose();
            }
            if (gp != null)
            {
                gp.Dispose();
            }
            if (grafx != null)
            {
                grafx.Dispose();
                grafx = null;
            }
            if (context != null)
            {
                // The context from BufferedGraphicsManager.Current is shared by the application,
                // so it is only dereferenced, not disposed.
                context = null;
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Caption buttons; SystemBtnSet assigns their images and positions at runtime, replacing
        /// the designer locations.
        /// </summary>
        private AlButton btn_restore;
        private AlButton btn_mini;
        private AlButton btn_max;
        private AlButton btn_close;
        protected System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_restore = new Update.AlButton();
            this.btn_mini = new Update.AlButton();
            this.btn_max = new Update.AlButton();
            this.btn_close = new Update.AlButton();
            this.SuspendLayout();
            // 
            // btn_restore
            // 
            this.btn_restore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_restore.BackColor = System.Drawing.Color.Transparent;
            this.btn_restore.IsTabFocus = false;
            this.btn_restore.Location = new System.Drawing.Point(222, 31);
            this.btn_restore.Name = "btn_restore";
            this.btn_restore.Size = new System.Drawing.Size(25, 18);
            this.btn_restore.TabIndex = 42;
            this.btn_restore.UseVisualStyleBackColor = true;
            this.btn_restore.Click += new System.EventHandler(this.btn_restore_Click);
            // 
            // btn_mini
            // 
            this.btn_mini.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_mini.BackColor = System.Drawing.Color.Transparent;
            this.btn_mini.IsTabFocus = false;
            this.btn_mini.Location = new System.Drawing.Point(195, 12);
            this.btn_mini.Name = "btn_mini";
            this.btn_mini.Size = new System.Drawing.Size(25, 18);
            this.btn_mini.TabIndex = 41;
            this.btn_mini.UseVisualStyleBackColor = false;
            this.btn_mini.Click += new System.EventHandler(this.btn_mini_Click);
            // 
            // btn_max
            // 
            this.btn_max.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_max.BackColor = System.Drawing.Color.Transparent;
            this.btn_max.IsTabFocus = false;
            this.btn_max.Location = new System.Drawing.Point(223, 12);
            this.btn_max.Name = "btn_max";
            this.btn_max.Size = new System.Drawing.Size(25, 18);
            this.btn_max.TabIndex = 40;
            this.btn_max.UseVisualStyleBackColor = true;
            this.btn_max.Click += new System.EventHandler(this.btn_max_Click);
            // 
            // btn_close
            // 
            this.btn_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_close.BackColor = System.Drawing.Color.Transparent;
            this.btn_close.IsTabFocus = false;
            this.btn_close.Location = new System.Drawing.Point(249, 12);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(38, 18);
            this.btn_close.TabIndex = 39;
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // BasicAlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.btn_restore);
            this.Controls.Add(this.btn_mini);
            this.Controls.Add(this.btn_max);
            this.Controls.Add(this.btn_close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BasicAlForm";
            this.Text = "BasicAlForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BasicAlForm_FormClosed);
            this.ResumeLayout(false);

        }



        #endregion
    }
}
