using System;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.Common.MenuItems;
using AlvaLix.ControlLib.Main.MsgBox;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Services;

namespace AlvaLix.Main.Header
{
    /// <summary>
    /// 主窗口头部：姓名、在线状态菜单和消息盒子按钮；设置了自动离开时，空闲到设定的分钟数转为离开，有操作后恢复在线
    /// </summary>
    public class StatusPanel1 : UserControl
    {
        private readonly Label lblName = new Label { AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button btnStatus = new Button { FlatStyle = FlatStyle.Flat, TextImageRelation = TextImageRelation.ImageBeforeText };
        private readonly ContextMenuStrip statusMenu = new ContextMenuStrip();
        /// <summary>
        /// Idle time is polled every 5 seconds, so the switch to away can lag the configured
        /// minutes by up to that much.
        /// </summary>
        private readonly Timer autoAwayTimer = new Timer { Interval = 5000 };
        private OnlineStatusMenuItems statusItems;
        private MyselfChatter myself;
        private bool autoAway;

        public StatusPanel1()
        {
            lblName.SetBounds(0, 0, 110, 23);
            btnStatus.SetBounds(112, 0, 72, 23);
            btnStatus.FlatAppearance.BorderSize = 0;
            btnStatus.Click += delegate { statusMenu.Show(btnStatus, 0, btnStatus.Height); };
            Button btnMessageBox = new Button { Text = "消息", FlatStyle = FlatStyle.Flat };
            btnMessageBox.SetBounds(186, 0, 43, 23);
            btnMessageBox.FlatAppearance.BorderSize = 0;
            btnMessageBox.Click += delegate { MessageBoxForm.Instance.Show(); MessageBoxForm.Instance.Activate(); };
            Controls.AddRange(new Control[] { lblName, btnStatus, btnMessageBox });
            autoAwayTimer.Tick += autoAwayTimer_Tick;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // In the designer or without a session nothing is wired and the timer never starts, so
            // the tick handler can rely on myself being set.
            myself = DesignMode ? null : ManagerFacade.SessionManager.Myself;
            if (myself == null)
            {
                return;
            }
            lblName.Text = myself.Name;
            statusItems = new OnlineStatusMenuItems(StatusMenuItem_Click);
            statusMenu.Items.AddRange(new ToolStripItem[] { statusItems.OnlineMenuItem, statusItems.BusyMenuItem, statusItems.LeftMenuItem, statusItems.OfflineMenuItem });
            SelectStatusMenuItem(myself.OnlineState);
            autoAwayTimer.Start();
        }

        private void StatusMenuItem_Click(object sender, EventArgs e)
        {
            // A manual choice cancels any automatic away, so later input will not switch the user
            // back to online.
            autoAway = false;
            ManagerFacade.SessionManager.HandleNewState((OnlineStatus)((ToolStripItem)sender).Tag);
        }

        /// <summary>
        /// 勾选当前状态的菜单项并显示在状态按钮上
        /// </summary>
        public void SelectStatusMenuItem(OnlineStatus status)
        {
            // Calls made before load finished, or without a session, are ignored.
            if (statusItems == null)
            {
                return;
            }
            foreach (ToolStripMenuItem item in statusMenu.Items)
            {
                // Tag holds the boxed status, so Equals compares values; every other item is
                // unchecked.
                item.Checked = status.Equals(item.Tag);
                if (item.Checked)
                {
                    btnStatus.Image = item.Image;
                }
            }
            btnStatus.Text = status.GetDescription();
        }

        private void autoAwayTimer_Tick(object sender, EventArgs e)
        {
            // Busy and offline are never overridden; clearing the flag keeps a later return from
            // them from being treated as automatic.
            if (myself.OnlineState != OnlineStatus.Online && myself.OnlineState != OnlineStatus.Left)
            {
                autoAway = false;
                return;
            }
            bool idle = myself.UserBaseSetting.StatusSwitch
                && AutoSwitchStatusManager.GetLastInputTime() >= myself.UserBaseSetting.StatusTime * 60000L;
            if (idle && myself.OnlineState == OnlineStatus.Online)
            {
                autoAway = true;
                ManagerFacade.SessionManager.HandleNewState(OnlineStatus.Left);
            }
            else if (!idle && autoAway)
            {
                autoAway = false;
                ManagerFacade.SessionManager.HandleNewState(OnlineStatus.Online);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                autoAwayTimer.Dispose();
                statusMenu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
