/*
 * Fills a notice list once, at construction, from two sources: reply messages taken from a
 * snapshot of NotifyMessageBox, then stored announcements, newest first. Each row keeps its source
 * object in a ListItem, so the double-click handler can read an announcement's content back. A
 * link docked at the bottom opens the BBSForm instance.
 */
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common;
using AlvaLix.ControlLib.Tools;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities.Help;
using AlvaLix.Services.Log;

namespace AlvaLix.ControlLib.Main.MsgBox
{
    public partial class NoticeUserControl : MsgBoxUserCtrlBase
    {
        private readonly ListBox lstNotices = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public NoticeUserControl()
        {
            InitializeComponent();
            // The label text is replaced from resources after the designer sets its default.
            this.label1.Text = Resource.Properties.Resources.Title22;
            // 系统通知（好友请求的答复，及本地保存的公告），最新的在前；双击查看内容，“电子公告”打开公告窗口
            LinkLabel lnkBBS = new LinkLabel { Text = "电子公告...", Dock = DockStyle.Bottom, Height = 20 };
            lnkBBS.LinkClicked += delegate { BBSForm.Instance.Show(); BBSForm.Instance.Activate(); };
            lstNotices.DoubleClick += delegate
            {
                ListItem item = lstNotices.SelectedItem as ListItem;
                // Reply rows are in the list too but fail this check, so double-clicking one does
                // nothing.
                if (item != null && item.Value is IAnnouncement)
                {
                    MessageBoxHelper.ShowInformation(ParentForm, ((IAnnouncement)item.Value).Content);
                }
            };
            if (!DesignMode)
            {
                // All reply rows are added before any announcement row, whatever their times.
                foreach (IReplySubscribeMessage reply in NotifyMessageBox.Instance.ToArray().OfType<IReplySubscribeMessage>())
                {
                    lstNotices.Items.Add(new ListItem(reply, reply.SendTime + "  " + reply.Title));
                }
                foreach (IAnnouncement notice in LogManagerFacade.AnnouncementManager.FindAll().OrderByDescending(a => a.PublishedTime))
                {
                    lstNotices.Items.Add(new ListItem(notice, notice.PublishedTime + "  " + notice.Title));
                }
            }
            // The placeholder label shows only when neither source added a row; BringToFront keeps
            // it above the filled list.
            label1.Visible = lstNotices.Items.Count == 0;
            Controls.Add(lstNotices);
            Controls.Add(lnkBBS);
            label1.BringToFront();
        }
    }
}
