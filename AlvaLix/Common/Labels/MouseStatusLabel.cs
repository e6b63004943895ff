/*
 * A label that underlines its text while it is hovered or while IsActived is set. Both flags feed
 * a single UpdateFont.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.Common.Labels
{
    /// <summary>
    /// 鼠标经过或被激活（IsActived）时显示下划线的文字按钮
    /// </summary>
    public class MouseStatusLabel : Label
    {
        private bool isActived;
        private bool mouseOver;

        public bool IsActived
        {
            get { return isActived; }
            set { isActived = value; UpdateFont(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseOver = true;
            UpdateFont();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseOver = false;
            UpdateFont();
        }

        private void UpdateFont()
        {
            // A disabled label always stays regular. The style becomes exactly Underline or
            // Regular, so other styles on the font are not kept.
            FontStyle style = Enabled && (isActived || mouseOver) ? FontStyle.Underline : FontStyle.Regular;
            // A new Font is made only when the style actually changes.
            if (Font.Style != style) Font = new Font(Font, style);
        }
    }
}
