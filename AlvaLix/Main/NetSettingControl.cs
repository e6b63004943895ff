using System;
using System.Windows.Forms;
using AlvaLix.Setting;

namespace AlvaLix.Main
{
    /// <summary>
    /// 网络设置：服务器地址和端口，代理类型、地址、端口、帐号和密码（保存在 net.ini）
    /// </summary>
    public class NetSettingControl : UserControl
    {
        private readonly TextBox txtServer = new TextBox(), txtPort = new TextBox(), txtProxyServer = new TextBox(),
            txtProxyPort = new TextBox(), txtProxyAccount = new TextBox(), txtProxyPassword = new TextBox();
        private readonly ComboBox cmbProxyType = new ComboBox();
        private bool loading;

        public event EventHandler NetSettingChanged;

        public NetSettingControl()
        {
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            txtProxyPassword.PasswordChar = '*';
            cmbProxyType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbProxyType.DataSource = Enum.GetValues(typeof(ProxyType));
            AddRow(table, "服务器地址", txtServer);
            AddRow(table, "端口", txtPort);
            AddRow(table, "代理类型", cmbProxyType);
            AddRow(table, "代理服务器", txtProxyServer);
            AddRow(table, "代理端口", txtProxyPort);
            AddRow(table, "代理帐号", txtProxyAccount);
            AddRow(table, "代理密码", txtProxyPassword);
            Controls.Add(table);
            Size = new System.Drawing.Size(420, 211);
        }

        private void AddRow(TableLayoutPanel table, string label, Control input)
        {
            input.Dock = DockStyle.Fill;
            input.TextChanged += delegate { OnChanged(); };
            table.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
            table.Controls.Add(input);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            NetSetting net = NetSetting.Instance;
            loading = true;
            txtServer.Text = net.Server;
            txtPort.Text = net.Port.ToString();
            cmbProxyType.SelectedItem = net.ProxyType;
            txtProxyServer.Text = net.ProxyServer;
            txtProxyPort.Text = net.ProxyPort.ToString();
            txtProxyAccount.Text = net.ProxyAccount;
            txtProxyPassword.Text = net.ProxyPassword;
            cmbProxyType.SelectedIndexChanged += delegate { OnChanged(); };
            loading = false;
            IsChanged = false;
        }

        /// <summary>
        /// 是否有未保存的修改
        /// </summary>
        public bool IsChanged { get; set; }

        private void OnChanged()
        {
            if (loading)
            {
                return;
            }
            IsChanged = true;
            if (NetSettingChanged != null)
            {
                NetSettingChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 检查并保存；有错误时返回 false 并给出原因
        /// </summary>
        public bool Excute(ref string errorMsg)
        {
            int port, proxyPort;
            ProxyType proxyType = (ProxyType)cmbProxyType.SelectedItem;
            if (txtServer.Text.Trim().Length == 0)
            {
                errorMsg = "请输入服务器地址！";
                return false;
            }
            if (!int.TryParse(txtPort.Text, out port) || port <= 0 || port > 65535)
            {
                errorMsg = "服务器端口必须是 1 到 65535 之间的数字！";
                return false;
            }
            bool proxyPortRead = int.TryParse(txtProxyPort.Text, out proxyPort);
            if (!proxyPortRead && (proxyType == ProxyType.Http || proxyType == ProxyType.Sock5))
            {
                errorMsg = "代理端口必须是数字！";
                return false;
            }
            NetSetting net = NetSetting.Instance;
            net.Server = txtServer.Text.Trim();
            net.Port = port;
            net.ProxyType = proxyType;
            net.ProxyServer = txtProxyServer.Text.Trim();
            if (proxyPortRead)
            {
                net.ProxyPort = proxyPort;
            }
            net.ProxyAccount = txtProxyAccount.Text;
            net.ProxyPassword = txtProxyPassword.Text;
            net.Save();
            IsChanged = false;
            return true;
        }
    }
}
