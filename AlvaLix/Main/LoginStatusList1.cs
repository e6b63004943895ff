using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Main
{
    /// <summary>
    /// 登录状态选择：显示所选状态的图标，单击弹出状态菜单
    /// </summary>
    public class LoginStatusList1 : UserControl
    {
        private readonly ContextMenuStrip statusMenu = new ContextMenuStrip();
        private OnlineStatus currentStatus;

        public LoginStatusList1()
        {
            BackgroundImageLayout = ImageLayout.Center;
            AddItem("在线", OnlineStatus.Online, Resources.status_online);
            AddItem("忙碌", OnlineStatus.Busy, Resources.status_busy);
            AddItem("离开", OnlineStatus.Left, Resources.status_left);
            CurrentStatus = OnlineStatus.Online;
        }

        private void AddItem(string text, OnlineStatus status, Image image)
        {
            statusMenu.Items.Add(text, image, delegate { CurrentStatus = status; }).Tag = status;
        }

        public OnlineStatus CurrentStatus
        {
            get { return currentStatus; }
            set
            {
                currentStatus = value;
                BackgroundImage = statusMenu.Items[0].Image;
                foreach (ToolStripItem item in statusMenu.Items)
                {
                    if (value.Equals(item.Tag))
                    {
                        BackgroundImage = item.Image;
                    }
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            statusMenu.Show(this, new Point(0, Height));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                statusMenu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
