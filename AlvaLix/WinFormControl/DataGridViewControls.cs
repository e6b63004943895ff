using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// 双缓冲表格
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        public DataGridViewEx()
        {
            DoubleBuffered = true;
        }
    }
}

namespace AlvaLix.WinFormControl.DataGridview
{
    /// <summary>
    /// 显示进度条（0~100）的列
    /// </summary>
    public class DataGridViewProgressColumn : DataGridViewColumn
    {
        public DataGridViewProgressColumn()
            : base(new DataGridViewProgressCell())
        {
            ProgressBarColor = Color.YellowGreen;
        }

        public Color ProgressBarColor { get; set; }

        public override object Clone()
        {
            DataGridViewProgressColumn column = (DataGridViewProgressColumn)base.Clone();
            column.ProgressBarColor = ProgressBarColor;
            return column;
        }
    }

    /// <summary>
    /// 进度条单元格
    /// </summary>
    public class DataGridViewProgressCell : DataGridViewTextBoxCell
    {
        public override Type ValueType
        {
            get { return typeof(int); }
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, string.Empty, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            int percent = value == null || value is DBNull ? 0 : Math.Max(0, Math.Min(100, Convert.ToInt32(value)));
            Rectangle bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 3, cellBounds.Width - 6, cellBounds.Height - 8);
            DataGridViewProgressColumn column = OwningColumn as DataGridViewProgressColumn;
            using (Brush brush = new SolidBrush(column == null ? Color.YellowGreen : column.ProgressBarColor))
            {
                graphics.FillRectangle(brush, bar.X, bar.Y, bar.Width * percent / 100, bar.Height);
            }
            graphics.DrawRectangle(Pens.Gray, bar);
            TextRenderer.DrawText(graphics, percent + "%", cellStyle.Font, bar, cellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>
    /// 带全选复选框的列头，单击复选框时触发 CheckBoxClicked 并勾选或取消该列所有行
    /// </summary>
    public class DatagridViewCheckBoxHeaderCell : DataGridViewColumnHeaderCell
    {
        private Rectangle checkBoxBounds;

        public event Action<bool> CheckBoxClicked;

        public bool Checked { get; set; }

        public CheckBoxState CheckBoxState { get; set; }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, dataGridViewElementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            checkBoxBounds = new Rectangle(cellBounds.X + (cellBounds.Width - 13) / 2, cellBounds.Y + (cellBounds.Height - 13) / 2, 13, 13);
            CheckBoxState state = CheckBoxState == CheckBoxState.MixedNormal ? CheckBoxState : (Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            CheckBoxRenderer.DrawCheckBox(graphics, checkBoxBounds.Location, state);
        }

        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
            Point p = new Point(e.X + DataGridView.GetCellDisplayRectangle(ColumnIndex, -1, false).X, e.Y);
            if (checkBoxBounds.Contains(p))
            {
                Checked = !Checked;
                CheckBoxState = Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
                foreach (DataGridViewRow row in DataGridView.Rows)
                {
                    row.Cells[ColumnIndex].Value = Checked;
                }
                DataGridView.RefreshEdit();
                DataGridView.InvalidateColumn(ColumnIndex);
                if (CheckBoxClicked != null) CheckBoxClicked(Checked);
            }
            base.OnMouseClick(e);
        }
    }
}
