/*
 * One row of link labels for a shared-file list row. Each link raises its own event with this
 * control as sender. A handler finds which ListViewItem was clicked through Owner.
 */
using System;
using System.Windows.Forms;

namespace AlvaLix.ControlLib.Tools.IM.Control.Group.WorkGroup.FileShare
{
    /// <summary>
    /// 共享文件列表行的操作：下载、重命名、删除；没有权限时后两项不可用
    /// </summary>
    public class OperationControl : FlowLayoutPanel
    {
        public event EventHandler OnDownload;
        public event EventHandler OnReName;
        public event EventHandler OnDelete;

        public OperationControl(ListViewItem owner, bool canEdit)
        {
            Owner = owner;
            // Turning wrapping off keeps the three links on one line within the 25-pixel height.
            WrapContents = false;
            Height = 25;
            // Download is always enabled, while rename and delete follow canEdit. A disabled link
            // takes no clicks, so its event cannot be raised from the UI.
            AddLink("下载", true, delegate { if (OnDownload != null) OnDownload(this, EventArgs.Empty); });
            AddLink("重命名", canEdit, delegate { if (OnReName != null) OnReName(this, EventArgs.Empty); });
            AddLink("删除", canEdit, delegate { if (OnDelete != null) OnDelete(this, EventArgs.Empty); });
        }

        /// <summary>
        /// 所在的列表行
        /// </summary>
        public ListViewItem Owner { get; private set; }

        /// <summary>
        /// Each link gets its click handler directly; the handlers null-check their event because
        /// nobody is required to subscribe.
        /// </summary>
        private void AddLink(string text, bool enabled, LinkLabelLinkClickedEventHandler click)
        {
            LinkLabel link = new LinkLabel();
            link.Text = text;
            link.AutoSize = true;
            link.Enabled = enabled;
            link.Margin = new Padding(2, 4, 2, 0);
            link.LinkClicked += click;
            Controls.Add(link);
        }
    }
}
