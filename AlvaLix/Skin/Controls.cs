/*
 * Skin controls for the WinForms UI. TextBoxBase wraps a borderless TextBox in a painted frame and
 * shows a grey hint in place of empty text, tracking that state so Text, Lines and PasswordChar
 * never expose the hint. ListViewBase owner-draws a details list with striped rows, sorts by a
 * clicked column through ItemComparer, and keeps controls laid over cells by re-placing them on
 * layout, paint, scrolling and becoming visible. HeaderControl paints column titles from a list of
 * ColumnHeaders, with an optional select-all checkbox. DialogFormManager chooses how a modal form
 * is owned and placed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlvaLix.Skin
{
    /// <summary>
    /// 皮肤按钮
    /// </summary>
    public class ButtonBase : Button
    {
    }

    /// <summary>
    /// 皮肤文本框：内嵌 TextBox，可显示灰色提示文字（DefaultString）和左侧图标。
    /// </summary>
    [DefaultEvent("TextChanged")]
    public class TextBoxBase : UserControl
    {
        /// <summary>
        /// The real editor; this control only draws the frame and icon around it and forwards its
        /// events.
        /// </summary>
        private readonly TextBox textBox = new TextBox();
        private string defaultString = string.Empty;
        /// <summary>
        /// The hint only appears when this is true, and it starts false, so setting DefaultString
        /// alone shows nothing.
        /// </summary>
        private bool setDefaultString;
        /// <summary>
        /// True while textBox holds the hint rather than real text; every read of the text checks
        /// it.
        /// </summary>
        private bool showingDefault;
        /// <summary>
        /// The password character the caller wants, kept apart because the hint is shown unmasked.
        /// </summary>
        private char passwordChar;
        private Image ico;
        private bool isico;
        private Padding icoPadding;

        public TextBoxBase()
        {
            textBox.BorderStyle = BorderStyle.None;
            // ShowDefault sets showingDefault before writing the hint and HideDefault clears the
            // text before resetting it, so hint changes never raise this control's TextChanged;
            // only real text does.
            textBox.TextChanged += delegate { if (!showingDefault) OnTextChanged(EventArgs.Empty); };
            // The hint leaves when the inner box gains focus and comes back on losing focus if
            // nothing was typed.
            textBox.GotFocus += delegate { HideDefault(); };
            textBox.LostFocus += delegate { ShowDefault(); };
            // Key events are raised again on this control, so handlers attached to it see typing
            // in the inner box.
            textBox.KeyDown += delegate(object s, KeyEventArgs e) { OnKeyDown(e); };
            textBox.KeyPress += delegate(object s, KeyPressEventArgs e) { OnKeyPress(e); };
            Controls.Add(textBox);
            BackColor = Color.White;
            Size = new Size(150, 22);
        }

        /// <summary>
        /// 文本为空时显示的提示文字
        /// </summary>
        public string DefaultString
        {
            get { return defaultString; }
            // Null becomes empty; a hint already on screen is rewritten with the new text at once.
            set { defaultString = value ?? string.Empty; ShowDefault(); }
        }

        /// <summary>
        /// 是否显示提示文字
        /// </summary>
        public bool SetDefaultString
        {
            get { return setDefaultString; }
            // Turning hints off removes one that is showing at once.
            set { setDefaultString = value; if (value) ShowDefault(); else HideDefault(); }
        }

        public Image Ico
        {
            get { return ico; }
            set { ico = value; LayoutTextBox(); }
        }

        public Padding IcoPadding
        {
            get { return icoPadding; }
            set { icoPadding = value; LayoutTextBox(); }
        }

        public bool Isico
        {
            get { return isico; }
            set { isico = value; LayoutTextBox(); }
        }

        public override string Text
        {
            // Reads as empty while the hint is shown, so callers never get the hint back as input.
            get { return showingDefault ? string.Empty : textBox.Text; }
            // The hint is removed before writing and shown again after, which only takes effect
            // when value is empty and the box is unfocused.
            set { HideDefault(); textBox.Text = value; ShowDefault(); }
        }

        public string[] Lines
        {
            // An empty array while the hint shows, for the same reason as Text.
            get { return showingDefault ? new string[0] : textBox.Lines; }
            set { HideDefault(); textBox.Lines = value; ShowDefault(); }
        }

        public int MaxLength { get { return textBox.MaxLength; } set { textBox.MaxLength = value; } }
        public bool Multiline { get { return textBox.Multiline; } set { textBox.Multiline = value; LayoutTextBox(); } }
        public bool ReadOnly { get { return textBox.ReadOnly; } set { textBox.ReadOnly = value; } }
        public ScrollBars ScrollBars { get { return textBox.ScrollBars; } set { textBox.ScrollBars = value; } }
        public bool UseSystemPasswordChar { get { return textBox.UseSystemPasswordChar; } set { textBox.UseSystemPasswordChar = value; } }

        public char PasswordChar
        {
            get { return passwordChar; }
            // While the hint shows, the inner box keeps no mask so the hint stays readable;
            // HideDefault applies the stored value later.
            set { passwordChar = value; if (!showingDefault) textBox.PasswordChar = value; }
        }

        private void ShowDefault()
        {
            // Skips when hints are off, while the user is in the box, or when real text is
            // present; a hint already showing passes and is rewritten.
            if (!setDefaultString || textBox.Focused || (!showingDefault && textBox.Text.Length > 0)) return;
            showingDefault = true;
            // Unmasked so the hint is not drawn as password characters.
            textBox.PasswordChar = '\0';
            textBox.ForeColor = Color.Gray;
            textBox.Text = defaultString;
        }

        private void HideDefault()
        {
            if (!showingDefault) return;
            textBox.Text = string.Empty;
            // Restores this control's ForeColor in place of the hint's grey.
            textBox.ForeColor = ForeColor;
            textBox.PasswordChar = passwordChar;
            showingDefault = false;
        }

        private void LayoutTextBox()
        {
            // Example: a 16-wide icon with IcoPadding left 2 and right 2 gives left = 3 + 16 + 4 =
            // 23; without an icon left is 3.
            int left = 3 + (isico && ico != null ? ico.Width + icoPadding.Horizontal : 0);
            // A single-line box keeps its own height and is centred vertically; a multiline one
            // starts 3 pixels down and fills the frame.
            int top = textBox.Multiline ? 3 : Math.Max(0, (Height - textBox.Height) / 2);
            // Width keeps a 3-pixel right margin and never drops below 1, e.g. a 20-wide control
            // with left 23 gets width 1.
            textBox.SetBounds(left, top, Math.Max(1, Width - left - 3), textBox.Multiline ? Math.Max(1, Height - 6) : textBox.Height);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            LayoutTextBox();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            // Transparent becomes white for the inner box; any other colour is copied.
            textBox.BackColor = BackColor == Color.Transparent ? Color.White : BackColor;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus given to this control moves into the inner box, which also removes the hint.
            textBox.Focus();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The frame is filled white whatever BackColor is, with a SteelBlue outline on the
            // last pixel row and column.
            e.Graphics.FillRectangle(Brushes.White, 0, 0, Width - 1, Height - 1);
            e.Graphics.DrawRectangle(Pens.SteelBlue, 0, 0, Width - 1, Height - 1);
            if (isico && ico != null)
            {
                // The icon sits at IcoPadding's left and top at its own size, in the space
                // LayoutTextBox leaves free.
                e.Graphics.DrawImage(ico, icoPadding.Left, icoPadding.Top, ico.Width, ico.Height);
            }
        }
    }

    /// <summary>
    /// 以模式对话框显示窗体
    /// </summary>
    public static class DialogFormManager
    {
        public static DialogResult ShowDialog(Form form)
        {
            return ShowDialog(form, null);
        }

        public static DialogResult ShowDialog(Form form, IWin32Window owner)
        {
            // With no owner, or an owner control that is hidden, the dialog opens centred on
            // screen with no owner.
            if (owner == null || (owner is Control && !((Control)owner).Visible))
            {
                form.StartPosition = FormStartPosition.CenterScreen;
                return form.ShowDialog();
            }
            return form.ShowDialog(owner);
        }
    }

    /// <summary>
    /// 列表排序时的比较方式
    /// </summary>
    public enum CompareType
    {
        /// <summary>
        /// The first value, so it is the default: columns never given a type by SetItemCompareType
        /// compare as text.
        /// </summary>
        String,
        DateTime,
        Time,
    }

    /// <summary>
    /// 自绘列表：隔行底色、选中色、点列头排序、单元格内嵌控件。
    /// </summary>
    public class ListViewBase : ListView
    {
        /// <summary>
        /// Column index to how that column's cells compare when sorting.
        /// </summary>
        private readonly Dictionary<int, CompareType> compareTypes = new Dictionary<int, CompareType>();
        /// <summary>
        /// Each embedded control with its cell as a Point: X is the column, Y the row index.
        /// </summary>
        private readonly List<KeyValuePair<Point, Control>> embedded = new List<KeyValuePair<Point, Control>>();
        /// <summary>
        /// Direction of the current sort, also used to pick the arrow in the sorted column's
        /// header.
        /// </summary>
        private bool ascending = true;

        public ListViewBase()
        {
            // OwnerDraw hands every cell of the details view to OnDrawSubItem.
            OwnerDraw = true;
            FullRowSelect = true;
            View = View.Details;
            DoubleBuffered = true;
            RowBackColor2 = Color.White;
            SelectedColor = SystemColors.Highlight;
            SelectedForeColor = SystemColors.HighlightText;
            BorderColor = Color.FromArgb(160, 190, 220);
            // No sort arrow is shown until a column is clicked.
            SortSignIndex = -1;
            IsColumnClickSort = true;
        }

        /// <summary>
        /// 偶数行底色
        /// </summary>
        public Color RowBackColor2 { get; set; }
        public Color SelectedColor { get; set; }
        public Color SelectedForeColor { get; set; }
        public Color BorderColor { get; set; }
        /// <summary>
        /// 显示排序标记的列，-1 为不显示
        /// </summary>
        public int SortSignIndex { get; set; }
        public bool IsColumnClickSort { get; set; }

        public void SetItemCompareType(int column, CompareType type)
        {
            compareTypes[column] = type;
        }

        public void AddEmbeddedControl(Control control, int column, int row)
        {
            embedded.Add(new KeyValuePair<Point, Control>(new Point(column, row), control));
            // The row index is fixed when the control is added; clicking the control selects that
            // row only while it still exists.
            control.Click += delegate { if (row < Items.Count) Items[row].Selected = true; };
            // Rows as tall as the cell control (a list view's rows follow its small image height).
            if (SmallImageList == null || SmallImageList.ImageSize.Height < control.Height) SmallImageList = new ImageList { ImageSize = new Size(1, control.Height) };
            Controls.Add(control);
            PlaceEmbeddedControls();
        }

        public T GetItemControl<T>(ListViewItem item) where T : Control
        {
            foreach (KeyValuePair<Point, Control> pair in embedded)
            {
                // Matched by row and type only, so the first control of type T in any column of
                // that row is returned, or null when there is none.
                if (pair.Value is T && pair.Key.Y == item.Index) return (T)pair.Value;
            }
            return null;
        }

        /// <summary>
        /// Controls are removed and disposed, so the caller must not reuse them after this.
        /// </summary>
        public void ClearEmbeddedControls()
        {
            foreach (KeyValuePair<Point, Control> pair in embedded)
            {
                Controls.Remove(pair.Value);
                pair.Value.Dispose();
            }
            embedded.Clear();
        }

        private void PlaceEmbeddedControls()
        {
            foreach (KeyValuePair<Point, Control> pair in embedded)
            {
                Point cell = pair.Key;
                // An unseen cell's control gets empty bounds rather than hidden: Mono loses a hidden ListView child.
                if (cell.Y >= Items.Count || cell.X >= Columns.Count)
                {
                    pair.Value.Bounds = Rectangle.Empty;
                    continue;
                }
                // Bounds come from the subitem, or are empty when the row has fewer subitems than
                // the column.
                Rectangle r = Items[cell.Y].SubItems.Count > cell.X ? Items[cell.Y].SubItems[cell.X].Bounds : Rectangle.Empty;
                // Subitem 0's bounds span the whole row, so the first column's width is applied
                // instead.
                if (cell.X == 0) r.Width = Columns[0].Width;
                // Cells with no width or scrolled above the top (Bottom of 0 or less) also get
                // empty bounds.
                pair.Value.Bounds = r.Width > 0 && r.Bottom > 0 ? r : Rectangle.Empty;
            }
        }

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            // The header draws normally, and only the arrow is added on top.
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
            if (e.ColumnIndex == SortSignIndex)
            {
                // The arrow sits 14 pixels in from the right edge of the sorted column's header.
                TextRenderer.DrawText(e.Graphics, ascending ? "▲" : "▼", Font, new Point(e.Bounds.Right - 14, e.Bounds.Top + 3), Color.Gray);
            }
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            // Other views draw by default; in details view the cells are painted by OnDrawSubItem.
            if (View != View.Details) e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            bool selected = e.Item.Selected;
            // Example: with none selected, rows 1 and 3 get RowBackColor2 and rows 0 and 2
            // BackColor; a selected row uses SelectedColor.
            Color back = selected ? SelectedColor : (e.ItemIndex % 2 == 1 ? RowBackColor2 : BackColor);
            using (Brush b = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(b, e.Bounds);
            }
            Rectangle r = e.Bounds;
            if (e.ColumnIndex == 0)
            {
                if (CheckBoxes)
                {
                    // In owner draw the checkbox is painted here, centred using a 13-pixel glyph
                    // height, and 18 pixels are taken from the left of the text.
                    CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(r.X + 3, r.Y + (r.Height - 13) / 2), e.Item.Checked ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal : System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
                    r.X += 18; r.Width -= 18;
                }
                // An ImageIndex outside the image list draws no image and takes no space.
                if (SmallImageList != null && e.Item.ImageIndex >= 0 && e.Item.ImageIndex < SmallImageList.Images.Count)
                {
                    e.Graphics.DrawImage(SmallImageList.Images[e.Item.ImageIndex], r.X + 2, r.Y + (r.Height - SmallImageList.ImageSize.Height) / 2);
                    r.X += SmallImageList.ImageSize.Width + 4; r.Width -= SmallImageList.ImageSize.Width + 4;
                }
            }
            // Text is vertically centred and cut with an ellipsis when it is too wide.
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, Font, r, selected ? SelectedForeColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.Left);
            base.OnDrawSubItem(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ListViewItem item = GetItemAt(e.X, e.Y);
            // A click less than 20 pixels from the left toggles the checkbox that OnDrawSubItem
            // paints there.
            if (CheckBoxes && item != null && e.X < 20) item.Checked = !item.Checked;
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (!IsColumnClickSort) return;
            // A second click on the same column flips the direction, and a different column starts
            // ascending.
            ascending = SortSignIndex == e.Column ? !ascending : true;
            SortSignIndex = e.Column;
            CompareType type;
            // For an unregistered column TryGetValue leaves type at String.
            compareTypes.TryGetValue(e.Column, out type);
            // The sorter is set for this one sort and then removed, so items added later are not
            // sorted automatically.
            ListViewItemSorter = new ItemComparer(e.Column, type, ascending);
            Sort();
            ListViewItemSorter = null;
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            // Layout can move the rows, so the cell controls are placed again each time.
            PlaceEmbeddedControls();
        }

        // Mono loses the cell controls of a ListView filled while hidden; adding them again brings them back.
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Nothing is re-added while the list is hidden.
            if (!Visible) return;
            foreach (KeyValuePair<Point, Control> pair in embedded)
            {
                Controls.Remove(pair.Value);
                Controls.Add(pair.Value);
            }
            PlaceEmbeddedControls();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Placing again on every paint keeps the controls on their rows through any repaint.
            PlaceEmbeddedControls();
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // WM_VSCROLL, WM_HSCROLL, WM_MOUSEWHEEL move the rows under the embedded controls.
            if (m.Msg == 0x115 || m.Msg == 0x114 || m.Msg == 0x20A) PlaceEmbeddedControls();
        }

        private class ItemComparer : IComparer
        {
            private readonly int column;
            private readonly CompareType type;
            private readonly bool ascending;

            public ItemComparer(int column, CompareType type, bool ascending)
            {
                this.column = column;
                this.type = type;
                this.ascending = ascending;
            }

            public int Compare(object x, object y)
            {
                // A missing subitem compares as empty text.
                string a = Text((ListViewItem)x), b = Text((ListViewItem)y);
                int result;
                DateTime da, db;
                TimeSpan ta, tb;
                // A typed compare is used only when both cells parse; otherwise culture text order
                // decides. Example: as Time, "9:30" sorts before "10:00", but as text "10:00"
                // comes first.
                if (type == CompareType.DateTime && DateTime.TryParse(a, out da) && DateTime.TryParse(b, out db))
                    result = da.CompareTo(db);
                else if (type == CompareType.Time && TimeSpan.TryParse(a, out ta) && TimeSpan.TryParse(b, out tb))
                    result = ta.CompareTo(tb);
                else
                    result = string.Compare(a, b, StringComparison.CurrentCulture);
                // Descending simply negates the comparison result.
                return ascending ? result : -result;
            }

            private string Text(ListViewItem item)
            {
                return column < item.SubItems.Count ? item.SubItems[column].Text : string.Empty;
            }
        }
    }

    /// <summary>
    /// 列表的自绘表头，第一列可带全选复选框
    /// </summary>
    public class HeaderControl : UserControl
    {
        private readonly CheckBox checkBox = new CheckBox();
        private List<ColumnHeader> headers = new List<ColumnHeader>();
        /// <summary>
        /// Cleared only inside ChangeCheckState, so changes made from code there do not raise
        /// OnCheckChanged.
        /// </summary>
        private bool raising = true;

        public event EventHandler OnCheckChanged;

        public HeaderControl()
        {
            checkBox.Visible = false;
            checkBox.BackColor = Color.Transparent;
            checkBox.Size = new Size(15, 15);
            checkBox.CheckedChanged += delegate { if (raising && OnCheckChanged != null) OnCheckChanged(this, EventArgs.Empty); };
            Controls.Add(checkBox);
            BorderColor = Color.White;
        }

        public Color BorderColor { get; set; }

        public bool Check
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }

        /// <summary>
        /// 改变复选框状态但不触发 OnCheckChanged
        /// </summary>
        public void ChangeCheckState(bool check)
        {
            raising = false;
            checkBox.Checked = check;
            raising = true;
        }

        public void Build(List<ColumnHeader> headers, Font font, bool showCheckBox)
        {
            // The list is kept by reference, so later changes to it appear on the next paint.
            this.headers = headers;
            Font = font;
            checkBox.Visible = showCheckBox;
            // The checkbox is centred for the control's current height; a later resize does not
            // move it.
            checkBox.Location = new Point(4, (Height - checkBox.Height) / 2);
            BringToFront();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 0;
            using (Pen pen = new Pen(BorderColor))
            {
                for (int i = 0; i < headers.Count; i++)
                {
                    // The first column's text starts after the checkbox when it is shown,
                    // otherwise 4 pixels in.
                    int left = x + (i == 0 && checkBox.Visible ? 22 : 4);
                    // The text area runs to the column's right edge and never goes below zero
                    // width.
                    TextRenderer.DrawText(e.Graphics, headers[i].Text, Font, new Rectangle(left, 0, Math.Max(0, x + headers[i].Width - left), Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    x += headers[i].Width;
                    // A divider is drawn on the last pixel of each column, leaving 3 pixels free
                    // at the top and bottom.
                    e.Graphics.DrawLine(pen, x - 1, 3, x - 1, Height - 4);
                }
                e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
            }
        }
    }

    /// <summary>
    /// 进度条颜色表
    /// </summary>
    public class ProgressBarColorTable : AlvaLix.WinFormControl.ProgressBarColorTable
    {
    }

    /// <summary>
    /// 可显示文字（FormatString）的进度条，Value 为 0~100
    /// </summary>
    public class ProgressBarExt : AlvaLix.WinFormControl.ProgressBarEx
    {
    }

    /// <summary>
    /// 滑块颜色表
    /// </summary>
    public class TrackBarColorTable
    {
    }

    /// <summary>
    /// 皮肤滑块
    /// </summary>
    public class TrackBarEx : TrackBar
    {
        public TrackBarEx()
        {
            // The skin lays the slider on the panel's background.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        public TrackBarColorTable ColorTable { get; set; }
    }

    /// <summary>
    /// 皮肤选项卡
    /// </summary>
    public class TabControlEx : TabControl
    {
        /// <summary>
        /// 选项卡滚动箭头颜色
        /// </summary>
        public Color ArrowColor { get; set; }
    }
}
