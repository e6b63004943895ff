using System.Windows.Forms;

namespace AlvaLix.ControlLib.Main.MsgBox
{
    public partial class NoticeUserControl : MsgBoxUserCtrlBase
    {
        public NoticeUserControl()
        {
            InitializeComponent();
            // The label text is replaced from resources after the designer sets its default.
            this.label1.Text = Resource.Properties.Resources.Title22;
        }
    }
}
