/*
 * A Button drawn entirely by user paint as a tab header: it stretches a background bitmap across
 * the client area and centres its text over it. The bitmap held in backImg is swapped by the
 * Selected setter and by the mouse enter, leave and down handlers, each followed by Invalidate so
 * that OnPaint redraws. Selection sticks once the mouse is pressed, and within this class only the
 * Selected setter clears it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using AlvaLix.Resource.Properties;
using System.ComponentModel;

namespace AlvaLix.Common.Labels
{
    /// <summary>
    /// 页签标签
    /// </summary>
    public class TabLabel : System.Windows.Forms.Button
    {
        #region imgs
        /// <summary>
        /// backImg holds whichever of the other three images is current; MouseLeaveImg loads the
        /// same resource as its initial value.
        /// </summary>
        private Bitmap backImg = Resource.Properties.Resources.title_normal;
        private Bitmap MouseOnImg = Resource.Properties.Resources.title_on;
        private Bitmap MouseDownImg = Resource.Properties.Resources.title_select;
        private Bitmap MouseLeaveImg = Resource.Properties.Resources.title_normal;
        #endregion

        #region public members
        private bool select = false;

        [Description("设置初始选中状态")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Selected
        {
            get { return select; }
            set
            {
                // Setting true also takes focus and shows the pressed image; setting false returns
                // to the normal image even while the mouse is over the label.
                select = value;
                if (select)
                {
                    this.Focus();
                    backImg = MouseDownImg;
                    this.Invalidate();
                }
                else
                {
                    backImg = MouseLeaveImg;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region constructor
        public TabLabel()
            : base()
        {
            try
            {
                // UserPaint with AllPaintingInWmPaint and DoubleBuffer lets OnPaint draw
                // everything without flicker; SupportsTransparentBackColor must be on before
                // BackColor can be set to Transparent, which Windows Forms otherwise rejects with
                // an exception.
                SetStyle(ControlStyles.DoubleBuffer, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                SetStyle(ControlStyles.StandardDoubleClick, false);
                SetStyle(ControlStyles.Selectable, true);
                this.BackColor = System.Drawing.Color.Transparent;

            }
            catch { }
        }

        #endregion


        #region event
        protected override void OnMouseEnter(EventArgs e)
        {

            // A selected tab keeps its pressed image on hover; only an unselected tab shows the
            // hover image.
            if (select)
            {
                backImg = MouseDownImg;
            }

            else
            {
                backImg = MouseOnImg;
            }

            this.Invalidate();
            base.OnMouseEnter(e);
        }


        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving restores the normal image only for an unselected tab.
            if (select)
            {
                backImg = MouseDownImg;
            }
            else
            {
                backImg = MouseLeaveImg;
            }
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            backImg = MouseDownImg;
            // The field is written directly, so the setter's explicit Focus call is skipped; the
            // base Button handler still runs afterwards.
            select = true;
            this.Invalidate();
            base.OnMouseDown(e);
        }
        #endregion

        #region override
        protected override void OnPaint(PaintEventArgs e)
        {
            // Without a background bitmap the Button paints itself normally.
            if (backImg == null)
            {
                base.OnPaint(e);
                return;
            }


            Graphics gh = e.Graphics;

            // The control's own background, made transparent in the constructor, is painted before
            // the bitmap is laid over it.
            this.InvokePaintBackground(this, new PaintEventArgs(e.Graphics, this.ClientRectangle));

            try
            {
                // The whole bitmap is scaled to the client rectangle, so a 100x30 image on a
                // 120x24 tab is stretched wider and squashed shorter.
                gh.DrawImage(backImg, this.ClientRectangle,
                    new System.Drawing.Rectangle(0, 0, backImg.Width, backImg.Height), GraphicsUnit.Pixel);
            }
            catch
            {

            }
            SizeF realSize;
            using (StringFormat sf = new StringFormat())
            {
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                realSize = gh.MeasureString(this.Text, this.Font,
                    new SizeF(this.Width, this.Height),
                    sf);
            }

            Size realSize2 = Size.Ceiling(realSize);

            // Rounding up then halving centres the text: on an 80x24 tab with text measured at
            // 40.3x13.6, the size becomes 41x14 and drawing starts at x 19, y 5 + 2 = 7. Selected
            // tabs draw white text, others black.
            gh.DrawString(this.Text, this.Font,
                (select ? Brushes.White : Brushes.Black),
                (this.Width - realSize2.Width) / 2, (this.Height - realSize2.Height) / 2 + 2);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                backImg.Dispose();
                MouseOnImg.Dispose();
                MouseDownImg.Dispose();
                MouseLeaveImg.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
