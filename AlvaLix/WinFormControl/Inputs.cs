using System;
using System.Windows.Forms;

namespace AlvaLix.WinFormControl
{
    /// <summary>
    /// 可为空的日期选择框：未勾选时 DateTime 为 null
    /// </summary>
    public class DateTimePickerExt : DateTimePicker
    {
        public DateTimePickerExt()
        {
            ShowCheckBox = true;
            Format = DateTimePickerFormat.Short;
            Checked = false;
        }

        public DateTime? DateTime
        {
            get { return Checked ? Value.Date : (DateTime?)null; }
            set
            {
                if (value.HasValue && value.Value >= MinDate && value.Value <= MaxDate)
                {
                    Value = value.Value;
                    Checked = true;
                }
                else
                {
                    Checked = false;
                }
            }
        }

        public bool Readonly
        {
            get { return !Enabled; }
            set { Enabled = !value; }
        }
    }

    /// <summary>
    /// 电话号码输入框：只接受数字和“-”
    /// </summary>
    public class TelNumUserControl : TextBox
    {
        public TelNumUserControl()
        {
            MaxLength = 30;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != '-')
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
