/*
 * Declares two skinned controls that add nothing to their bases, and a list box that paints its
 * own rows. ListBoxEx asks for 22-pixel rows and fills each row's background by state before
 * drawing the item text, which is cut with an ellipsis when it is too long.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AlSkin.AlControl
{
    /// <summary>
    /// 皮肤按钮
    /// </summary>
    public class AlButton : AlvaLix.Skin.ButtonBase
    {
    }

    /// <summary>
    /// 皮肤文本框（带提示文字和图标）
    /// </summary>
    public class AlTextBox : AlvaLix.Skin.TextBoxBase
    {
    }

    /// <summary>
    /// 自绘列表框：行高固定，选中行高亮
    /// </summary>
    public class ListBoxEx : ListBox
    {
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            e.ItemHeight = 22;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // An index of -1, which WinForms passes for example when the list is empty, draws
            // nothing.
            if (e.Index < 0 || e.Index >= Items.Count) return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            // Selected rows get one fixed color. Unselected rows alternate by index: index 0 uses
            // BackColor, and index 3 (3 % 2 == 1) uses the second color.
            using (Brush back = new SolidBrush(selected ? Color.FromArgb(195, 226, 248) : (e.Index % 2 == 1 ? Color.FromArgb(241, 246, 250) : BackColor)))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            base.OnDrawItem(e);
        }
    }
}
