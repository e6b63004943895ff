/*
 * Draws one row of a login drop-down list. Normally the row shows plain black text. While the
 * pointer is over it, the row shows a stretched highlight background with white text and a clear
 * icon at the right edge. Mouse enter and leave switch the hover state, and enter also recomputes
 * the icon rectangle from the current size. Mouse moves swap the icon between its default and
 * active images. A click raises SelectOrRemoveItem with the row's Index and whether the click
 * landed on the icon, and the owner decides whether to select or delete the entry.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Login
{
    /// <summary>
    /// Combox的Item列表项
    /// </summary>
    public class LoginComboBoxItem : UserControl
    {
        #region 主要数据成员

        Bitmap itemSelectBg;
        Bitmap clearDefault;
        Bitmap clearActive;
        /// <summary>
        /// 鼠标是否在清除按钮区域
        /// </summary>
        bool mouseOnClear = false;
        /// <summary>
        /// 鼠标停留在控件上
        /// </summary>
        bool onMouseEnter = false;
        /// <summary>
        /// Set after one repaint has been requested with the pointer outside the icon, so moving
        /// over the text does not invalidate on every move; moving onto the icon clears it, so
        /// leaving the icon repaints once.
        /// </summary>
        bool isOnPaint = false;
        string text1;
        Rectangle clearRegion = Rectangle.Empty;
        /// <summary>
        /// 列表项的索引
        /// </summary>
        int index = -1;

        /// <summary>
        /// 清除按钮的大小
        /// </summary>
        int clearBmpWidth = 16;

        /// <summary>
        /// isDelete is true only when the click was inside the clear icon rectangle; any other
        /// click passes false.
        /// </summary>
        public delegate void SelectOrRemoveItemHandler(int index, bool isDelete); public event SelectOrRemoveItemHandler SelectOrRemoveItem;
        #endregion

        #region 构造函数、析构函数

        public LoginComboBoxItem()
        {
            SetStyle(ControlStyles.DoubleBuffer, true);
            BackColor = Color.White;

            itemSelectBg = Resources.mune_select_bkg;
            clearDefault = Resources.cleardefault;
            clearActive = Resources.clearactive;

            // A 16-pixel square, 5 pixels in from the right and centred vertically: a 150×20 row
            // gives (129, 2, 16, 16). OnMouseEnter recomputes it because the row may be resized
            // after construction.
            clearRegion = new Rectangle(Width - clearBmpWidth - 5, (Height - clearBmpWidth) / 2, clearBmpWidth, clearBmpWidth);
            TabStop = false;
        }

        #endregion

        #region 属性
        /// <summary>
        /// 文本
        /// </summary>         
        [Category("Appearance"), Description("文本")]
        public string Texts
        {
            get { return text1; }

            set { text1 = value; }
        }


        /// <summary>
        /// 列表项的索引
        /// </summary>
        [Browsable(false), Description("面板上显示的序号"), Category("Appearance")]
        public int Index
        {
            get { return index; }

            set { index = value; }
        }
        #endregion

        #region 方法

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Color.White);

            // The clear icon is drawn only while the pointer is over the row; otherwise just the
            // text is drawn.
            if (onMouseEnter)
            {
                DrawOnEnter(g);
                if (mouseOnClear)
                {
                    g.DrawImage(clearActive, clearRegion);
                }
                else
                {
                    g.DrawImage(clearDefault, clearRegion);
                }

            }
            else
            {
                g.DrawString(Texts, new Font("宋体", 9), Brushes.Black, new Point(0, 3));
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            onMouseEnter = true;
            clearRegion = new Rectangle(Width - clearBmpWidth - 5, (Height - clearBmpWidth) / 2, clearBmpWidth, clearBmpWidth);
            this.Invalidate();

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Inside the icon every move invalidates, and outside it only the first move does,
            // through isOnPaint.
            if (clearRegion.Contains(e.Location))
            {
                mouseOnClear = true;
                isOnPaint = false;
                this.Invalidate();
            }
            else
            {
                if (!isOnPaint)
                {
                    isOnPaint = true;
                    this.Invalidate();
                }
                mouseOnClear = false;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            if (clearRegion.Contains(e.Location))
            {
                if (SelectOrRemoveItem != null)
                {
                    SelectOrRemoveItem(index, true);
                }
            }
            else
            {
                if (SelectOrRemoveItem != null)
                {
                    SelectOrRemoveItem(index, false);
                }
            } 


        }


        protected override void OnMouseLeave(EventArgs e)
        {
            onMouseEnter = false;
            this.Invalidate();
        }

        /// <summary>
        /// Three-slice draw: the 3-pixel left and right caps of the background are copied at their
        /// own width, and the middle is stretched to Width − 6; for a 150-pixel row the middle is
        /// 144 pixels. The 20 source rows are stretched to the row's Height.
        /// </summary>
        private void DrawOnEnter(Graphics g)
        {
            g.DrawImage(itemSelectBg,
                 new Rectangle(0, 0, 3, Height), 0, 0, 3, 20, GraphicsUnit.Pixel);
            g.DrawImage(itemSelectBg,
                new Rectangle(3, 0, Width - 6, Height), 3, 0, itemSelectBg.Width - 6, 20, GraphicsUnit.Pixel);
            g.DrawImage(itemSelectBg,
                new Rectangle(Width - 3, 0, 3, Height), itemSelectBg.Width - 3, 0, 3, 20, GraphicsUnit.Pixel);

            g.DrawString(Texts, new Font("宋体", 9), Brushes.White, new Point(0, 3));
        }
        #endregion

        #region----------------销毁资源---------------
        /// <summary>
        /// Disposes the three bitmaps loaded in the constructor before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (itemSelectBg != null)
            {
                itemSelectBg.Dispose();
            }

            if (clearActive != null)
            {
                clearActive.Dispose();
            }

            if (clearDefault != null)
            {
                clearDefault.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
