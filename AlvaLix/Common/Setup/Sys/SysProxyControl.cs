/*
 * A setup page that hosts a network setting control, copies that control's changed flag into its
 * own IsChanged, and applies the settings in Excute only when something changed.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.Common.Setup.Sys
{
    public partial class SysProxyControl : SetupPageBase
    {
        public SysProxyControl()
        {
            InitializeComponent();
        }

        public SysProxyControl(string title)
            : base(title)
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.netSettingControl1.NetSettingChanged += new EventHandler(netSettingControl1_NetSettingChanged);
        }

        void netSettingControl1_NetSettingChanged(object sender, EventArgs e)
        {
            // The child's flag is copied rather than set to true, so the page's flag follows it
            // back to false too.
            IsChanged = (sender as AlvaLix.Main.NetSettingControl).IsChanged;
        }

        public override bool Excute(ref string errorMsg)
        {
            // An unchanged page reports success without calling the child, and errorMsg is left as
            // passed in.
            if (!IsChanged)
            {
                return true;
            }
            return netSettingControl1.Excute(ref errorMsg);
        }
    }
}
