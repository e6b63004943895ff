using System.Drawing;
using System.Windows.Forms;

namespace Update
{
    /// <summary>
    /// Skinned button: draws BackImg stretched with the text over it; IsTabFocus false keeps it out of the tab order.
    /// </summary>
    public class AlButton : Button
    {
        private Bitmap backImg;
        private bool isTabFocus = true;

        public Bitmap BackImg
        {
            get { return backImg; }
            set { backImg = value; Invalidate(); }
        }

        public bool IsTabFocus
        {
            get { return isTabFocus; }
            set { isTabFocus = value; TabStop = value; }
        }

        protected override bool ShowFocusCues
        {
            get { return isTabFocus && base.ShowFocusCues; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (backImg == null)
            {
                base.OnPaint(e);
                return;
            }
            e.Graphics.DrawImage(backImg, ClientRectangle);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor);
        }
    }
}
