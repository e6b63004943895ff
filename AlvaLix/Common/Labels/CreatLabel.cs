/*
 * A transparent, owner-drawn label that picks a background bitmap from its mouse, focus and
 * enabled state, then draws an arrow bitmap at the right edge, an add bitmap at the left and its
 * centred text. The mouse handlers only update the shared state field and invalidate, so OnPaint
 * does all drawing. A right press shows the context menu that OnPaint captured into
 * currentContext. The menu-open look stays until the owner sets ContextMenuStripClosed to true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Security.Permissions;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common.Labels
{    
    public class CreatLabel:System.Windows.Forms.Label
    {
        #region 控件初始化
        public CreatLabel()
        {
            // SupportsTransparentBackColor has to be set before the Transparent BackColor
            // assignment below, since a control without it rejects a transparent back color; any
            // exception in this block is swallowed.
            try
            {
                //双缓冲 
                this.SetStyle(ControlStyles.DoubleBuffer, true);
                // 禁止擦除背景
                this.SetStyle(ControlStyles.AllPaintingInWmPaint,  true);
                this.SetStyle(ControlStyles.UserPaint, true); //Windows XP  
                this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);//支持透明
                this.SetStyle(ControlStyles.StandardDoubleClick, false);
                // Being selectable lets the label take focus, which OnPaint draws with the Default
                // look.
                this.SetStyle(ControlStyles.Selectable, true);
                this.BackColor = Color.Transparent;
            }
            catch { }
        }
        #endregion

        #region 状态量
        private State state = State.Normal;
        /// <summary>
        /// OnPaint compares these numbers against an int. Disable has no drawing case there, so a
        /// disabled label gets no background bitmap.
        /// </summary>
        public enum State
        {
            Normal = 1,
            MouseOver = 2,
            MouseDown = 3,
            Disable = 4,
            Default =5
        }
        #endregion

        #region 私有变量
        private Bitmap addImg = Resources.add;
        private Bitmap nextImg = Resources.arrow;
        private Bitmap mouseEnterImg = Resources.create_on;
        private Bitmap mouseSelectImg = Resources.create_select;
        private Bitmap normalImg = Resources.title_normal;
        /// <summary>
        /// The arrow sits this many pixels in from the right edge, and the text area starts this
        /// far from the left.
        /// </summary>
        private readonly int RIGHT_WIDTH = 5;
        /// <summary>
        /// Side of the square the add bitmap is drawn into; also subtracted from the text area's
        /// width.
        /// </summary>
        private readonly int LEFT_WIDTH = 16;
        #endregion

        #region 事件处理
        protected override void OnMouseEnter(EventArgs e)
        {
            //鼠标悬停
            state = State.MouseOver;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            //鼠标正常
            state = State.Normal;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Any press without the right button clears the menu and the open flag and returns
            // before the state change. Only a right press therefore gives the MouseDown look and
            // reaches base.OnMouseDown.
            if ((e.Button & MouseButtons.Right) != MouseButtons.Right)
            {
                this.ContextMenuStrip = null;
                contextOpen = false;
                return;
            }
            if (currentContext != null)
            {
                this.ContextMenuStrip = currentContext;
                // The menu opens 3 pixels below the label's bottom-left corner. contextClose is
                // reset so the getter reads false while the menu is open.
                this.ContextMenuStrip.Show(this.PointToScreen(new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom + 3)));
                contextOpen = true;
                contextClose = false;
            }
            //鼠标按下
            state = State.MouseDown;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Only a left release returns to Normal, so after a right press the MouseDown state
            // lasts until the mouse leaves.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                state = State.Normal;
            }
            Invalidate();
            base.OnMouseUp(e);
        }

        #endregion

        private ContextMenuStrip currentContext;
        private bool contextOpen = false;
        private bool contextClose = false;
        private bool autoSize;
        /// <summary>
        /// Acts only while the menu is marked open and only for true: it marks the menu closed and
        /// repaints without the select bitmap. False, or any value while not open, is ignored.
        /// </summary>
        [Browsable(false), Description("快捷菜单关闭(在菜单关闭事件中要设置此属性)")]
        public bool ContextMenuStripClosed
        {
            get { return contextClose; }
            set
            {
                if (contextOpen)
                {
                    if (value)
                    {
                        contextClose = value;
                        contextOpen = false;
                        Invalidate();                
                    }
                }
            }
        }

        /// <summary>
        /// Backed by its own field with a designer default of false, while the value is still
        /// passed on to the base label.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        public override bool AutoSize
        {
            get
            {
                return this.autoSize;
            }
            set
            {
                this.autoSize = value;
                base.AutoSize = autoSize;
            }
        }
        private Brush brush;
        protected override void OnPaint(PaintEventArgs e)
        {
            int v = this.Height / 2;
            Rectangle dataRect = this.ClientRectangle;
            // Example: Width 100 and a 10-pixel-wide arrow put the arrow at x = 100 - 5 - 10 = 85,
            // centred vertically.
            Rectangle rectionRight = new Rectangle(dataRect.Width - RIGHT_WIDTH - nextImg.Width, (Height - nextImg.Height) / 2, nextImg.Width, nextImg.Height);
            Rectangle rectLeft = new Rectangle(0, (Height - LEFT_WIDTH) / 2, LEFT_WIDTH, LEFT_WIDTH);
            // The menu is captured on a paint while currentContext is null. The reference then
            // survives OnMouseDown setting ContextMenuStrip to null.
            if (currentContext == null)
            {
                currentContext = this.ContextMenuStrip;
            }
            int st = (int)state;
            // Focus overrides Normal and MouseOver but not MouseDown, and a disabled label
            // overrides everything. A focused, disabled label therefore paints as Disable.
            if (this.Focused && state != State.MouseDown)
            { st = 5; }
            if (!this.Enabled)
            {
                st = 4;
            }
            // The text area starts at x 5 and is Width - 21 wide, so Width 100 gives 79 pixels.
            Rectangle dataRect1 = new Rectangle(RIGHT_WIDTH, 0,this.ClientRectangle.Width-RIGHT_WIDTH-LEFT_WIDTH,this.ClientRectangle.Height);            
            Graphics gs = e.Graphics;
            PaintEventArgs peg = new PaintEventArgs(e.Graphics, this.ClientRectangle);
            // Paints the transparent or parent background over the whole client area before the
            // bitmaps are laid over it.
            InvokePaintBackground(this, peg);
            // A failure while drawing the bitmaps is swallowed, so the text below is still drawn.
            try
            {                
                switch (st)
                {
                    //鼠标悬停
                    case (int)State.MouseOver:
                        if (contextOpen)
                            gs.DrawImage(this.mouseSelectImg, this.ClientRectangle, new Rectangle(0, 0, this.mouseSelectImg.Width, this.mouseSelectImg.Height), GraphicsUnit.Pixel);
                        else
                            gs.DrawImage(this.mouseEnterImg, this.ClientRectangle, new Rectangle(0, 0, this.mouseEnterImg.Width, this.mouseEnterImg.Height), GraphicsUnit.Pixel);
                        break;
                    //鼠标按下
                    case (int)State.MouseDown:
                        gs.DrawImage(this.mouseSelectImg, this.ClientRectangle, new Rectangle(0, 0, this.mouseSelectImg.Width, this.mouseSelectImg.Height), GraphicsUnit.Pixel);
                        break;
                    case (int)State.Normal: //正常
                        if (contextOpen)
                            gs.DrawImage(this.mouseSelectImg, this.ClientRectangle, new Rectangle(0, 0, this.mouseSelectImg.Width, this.mouseSelectImg.Height), GraphicsUnit.Pixel);
                        else
                            gs.DrawImage(this.normalImg, this.ClientRectangle, new Rectangle(0, 0, this.normalImg.Width, this.normalImg.Height), GraphicsUnit.Pixel);
                        break;
                    case (int)State.Default: //焦点                        
                        if (contextOpen)
                            gs.DrawImage(this.mouseSelectImg, this.ClientRectangle, new Rectangle(0, 0, this.mouseSelectImg.Width, this.mouseSelectImg.Height), GraphicsUnit.Pixel);
                        else
                            gs.DrawImage(this.normalImg, this.ClientRectangle, new Rectangle(0, 0, this.normalImg.Width, this.normalImg.Height), GraphicsUnit.Pixel);
                        break;
                }
                if (nextImg != null)
                {
                    gs.DrawImage(nextImg, rectionRight, new Rectangle(0, 0, nextImg.Width, nextImg.Height), GraphicsUnit.Pixel);
                }
                if (addImg != null)
                {
                    gs.DrawImage(addImg, rectLeft, new Rectangle(0, 0, addImg.Width, addImg.Height), GraphicsUnit.Pixel);
                }
            }
            catch { }
            Size preferTextSize;
            using (StringFormat format = new StringFormat())
            {
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                // Measuring within the text area's size wraps long text to its width. Size.Ceiling
                // rounds up so the centring works in whole pixels.
                SizeF preferTextSizeF = gs.MeasureString( Text,  Font, new SizeF(dataRect1.Width, dataRect1.Height), format);
                preferTextSize = Size.Ceiling(preferTextSizeF);
            }
            if (st == (int)State.Disable)
            {
                this.brush = new SolidBrush(Color.Gray);
            }
            else
            {
                this.brush = new SolidBrush(this.ForeColor);
            }
            // Example: a text area 79 wide, text of 40 by 15 and Height 30 give x = 5 + (79 - 40)
            // / 2 + 7 = 31 with integer division, and y = 15 - 7 + 2 = 10.
            gs.DrawString(Text, Font, brush, dataRect1.X + (dataRect1.Width - preferTextSize.Width) / 2 + 7, v - preferTextSize.Height / 2 + 2);
            this.brush.Dispose();
        }
        protected override  void Dispose(bool disposing)
        {
            // The five bitmap fields and the brush are released only on an explicit dispose.
            if (disposing)
            {
                //资源释放
                this.addImg.Dispose();
                this.nextImg.Dispose();
                this.mouseSelectImg.Dispose();
                this.mouseEnterImg.Dispose();
                this.normalImg.Dispose();
                if (this.brush != null)
                {
                    this.brush.Dispose();
                }
            }
            //释放基类资源
            base.Dispose(disposing);
        }

    }
}
