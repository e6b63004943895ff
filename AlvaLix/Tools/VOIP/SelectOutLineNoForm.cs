using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Xmpp.Protocol.Iq.Voip;

namespace AlvaLix.Tools.VOIP
{
    /// <summary>
    /// 选择外线号码
    /// </summary>
    public class SelectOutLineNoForm : Form
    {
        private readonly ListBox lst_outLines = new ListBox { Location = new Point(12, 12), Size = new Size(220, 100) };

        public SelectOutLineNoForm()
        {
            Button btn_ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(76, 120) };
            Button btn_cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(157, 120) };
            Text = AlvaLix.Resource.AppMessage.GetMessage(AlvaLix.Resource.Properties.Resources.MSG118);
            ClientSize = new Size(244, 155);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            AcceptButton = btn_ok;
            CancelButton = btn_cancel;
            lst_outLines.DoubleClick += delegate { DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { lst_outLines, btn_ok, btn_cancel });
        }

        public List<OutLine> OutLineNo
        {
            set
            {
                lst_outLines.Items.Clear();
                foreach (OutLine line in value)
                {
                    lst_outLines.Items.Add(line.No + " " + line.Description);
                }
                lst_outLines.Tag = value;
                lst_outLines.SelectedIndex = value.Count > 0 ? 0 : -1;
            }
        }

        /// <summary>
        /// 选中的外线号码
        /// </summary>
        public string OutLine
        {
            get { return lst_outLines.SelectedIndex < 0 ? null : ((List<OutLine>)lst_outLines.Tag)[lst_outLines.SelectedIndex].No; }
        }
    }
}
