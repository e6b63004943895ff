/*
 * Shows shared-file records as a scrolling stack of row controls, one per record, kept in a
 * dictionary keyed by each record's Sid. AddShareFiles rebuilds the whole list on the UI thread,
 * keeping only the last displayCount records, and passes each record to CreateFileListItem, which
 * builds, stripes and wires the row. RemoveItem drops a single row, and when no rows remain
 * OnPaint draws a centered gray message instead. Hover handlers switch a row between a highlight
 * color and its stripe color.
 */
#region namespace
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using AlvaLix.Common;
using AlvaLix.Entities;
using AlvaLix.Services.FileTransfer;

#endregion

namespace AlvaLix.ControlLib.Tools.IM.Control.Group
{
    /// <summary>
    /// 文件列表控件
    /// </summary>
    public class FileListControl : UserControl
    {
        #region 字段

        /// <summary>
        /// Rows keyed by Sid. This dictionary drives the duplicate check, the stripe color and the
        /// empty-list message.
        /// </summary>
        IDictionary<string, FileListItemControl> items;

        /// <summary>
        /// On mouse enter, an item equal to this one is not highlighted. It is set only through
        /// HotItem.
        /// </summary>
        FileListItemControl hotItem;

        /// <summary>
        /// Applied only when a row is created, so changing it later does not resize existing rows.
        /// </summary>
        int itemHeight = 46;

        Color rowColor1 = Color.White;

        /// <summary>
        /// Used for rows at odd positions, with rowColor1 for even ones.
        /// </summary>
        Color rowColor2 = Color.FromArgb(231, 240, 250);

        Color hotColor = Color.FromArgb(158, 212, 247);

        #endregion

        #region 属性

        /// <summary>
        /// 热点项
        /// </summary>
        [Browsable(false)]
        public FileListItemControl HotItem
        {
            get { return hotItem; }
            set { hotItem = value; }
        }

        /// <summary>
        /// item 的高度
        /// </summary>
        [DefaultValue(46)]
        [Browsable(true)]
        public int ItemHeight
        {
            get { return itemHeight; }
            set { itemHeight = value; }
        }

        /// <summary>
        /// 所属工作组
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWorkGroup WorkGroup { get; set; }

        #endregion

        #region 构造函数

        public FileListControl()
        {
            // Double buffering with full custom painting keeps the rows and the empty-list message
            // from flickering on repaint.
            SetStyle(ControlStyles.UserPaint |
                      ControlStyles.AllPaintingInWmPaint |
                      ControlStyles.OptimizedDoubleBuffer, true);
            if (items == null)
            {
                items = new Dictionary<string, FileListItemControl>();
            }
        }

        #endregion

        #region 布置控件

        /// <summary>
        /// 显示文件共享列表
        /// </summary>
        /// <param name="fileShareInfos">文件列表</param>
        /// <param name="displayCount">在群主界面上显示的数目</param>
        public void AddShareFiles(List<FileShareInfo> fileShareInfos, int displayCount)
        {
            // Invoke runs the rebuild on the control's UI thread and blocks the caller until it
            // finishes, so background threads can call this method.
            Invoke(new MethodInvoker(() =>
            {
                this.SuspendLayout();
                // The old rows are copied before clearing so they can still be disposed after they
                // leave Controls.
                List<FileListItemControl> oldItems = items.Values.ToList();
                items.Clear();
                Controls.Clear();
                foreach (FileListItemControl oldItem in oldItems) oldItem.Dispose();
                // Only the newest displayCount records are shown: with 10 records and displayCount
                // 3, i runs from 7 to 9. If displayCount is at least the count, the loop starts at
                // 0.
                for (int i = Math.Max(0, fileShareInfos.Count - displayCount); i < fileShareInfos.Count; i++)
                {
                    this.CreateFileListItem(fileShareInfos[i]);
                    // Pending window messages are processed after each row, so the window can
                    // repaint while a long list is built.
                    Application.DoEvents();
                }
                this.ResumeLayout(true);
            }));
        }

        /// <summary>
        /// 创建 item 控件
        /// </summary>
        /// <param name="fileShareInfo"></param>
        private void CreateFileListItem(FileShareInfo fileShareInfo)
        {
            // A record whose Sid is already present is skipped, so the first row for that Sid
            // stays.
            if (items.ContainsKey(fileShareInfo.Sid)) return;

            FileListItemControl cl = new FileListItemControl(WorkGroup, fileShareInfo);
            cl.Height = itemHeight;
            cl.Dock = DockStyle.Top;
            // The stripe comes from the count before this row is added: the first row is white,
            // the second light blue, and so on.
            cl.BackColor = items.Count % 2 == 0 ? rowColor1 : rowColor2;
            cl.MouseEnterItem += new EventHandler(cl_MouseEnterItem);
            cl.MouseLeaveItem += new EventHandler(cl_MouseLeaveItem);

            // These lines copy the current subscribers of this control's events onto the row, so a
            // handler added after the rows exist is not reached from them.
            cl.OnDeletedDownloadFile += OnDeletedDownloadFile;
            cl.OnSelectedDownloadFile += OnSelectedDownloadFile;
            items.Add(fileShareInfo.Sid, cl);

            Controls.Add(cl);

            // The forwarder for mouse wheel messages is created per row and not stored here.
            new MessageForwarder(cl, (int)WinMessage.WM_MOUSEWHEEL);
        }

        #endregion

        #region 移除单个

        /// <summary>
        /// 移除一个id
        /// </summary>
        /// <param name="fileShareInfo">文件共享记录</param>
        public void RemoveItem(FileShareInfo fileShareInfo)
        {
            if (fileShareInfo == null) return;

            string sid = fileShareInfo.Sid;
            if (items.ContainsKey(sid))
            {
                this.SuspendLayout();
                FileListItemControl fc = items[sid];
                Controls.Remove(fc);
                items.Remove((fileShareInfo.Sid));
                this.ResumeLayout(true);
            }

            // Once the list is empty, repainting lets OnPaint draw the empty-list message.
            if (items.Count <= 0) this.Invalidate();
        }
        #endregion

        #region 事件

        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cl_MouseLeaveItem(object sender, EventArgs e)
        {
            FileListItemControl item = sender as FileListItemControl;

            // 如果鼠标指针离开该项区域，恢复该项的行背景色
            Rectangle itemRect = this.RectangleToScreen(new Rectangle(item.Location.X, item.Location.Y, item.Width, item.Height));
            Point pt = this.PointToClient(MousePosition);

            // The row bounds are converted to screen coordinates to match MousePosition. The color
            // is restored only when the pointer is really outside the row.
            if (!itemRect.Contains(MousePosition))
            {
                // The stripe is recomputed from the row's position in the dictionary's value
                // order, so an item at index 2 gets rowColor1.
                item.BackColor = items.Values.ToList().IndexOf(item) % 2 == 0 ? rowColor1 : rowColor2;
            }
        }

        /// <summary>
        /// 鼠标进入集合事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cl_MouseEnterItem(object sender, EventArgs e)
        {
            FileListItemControl item = sender as FileListItemControl;

            if (!(item.Equals(hotItem)))
            {
                item.BackColor = hotColor;
            }
        }

        /// <summary>
        /// 选择文件下载
        /// </summary>
        public event EventHandler OnSelectedDownloadFile;

        /// <summary>
        /// 删除文件
        /// </summary>
        public event EventHandler OnDeletedDownloadFile;

        #endregion

        #region 图片创建

        /// <summary>
        /// 绘制无文件共享时的提示信息
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // With no rows, the message is drawn centered over the whole client area.
            if (items != null && items.Count <= 0)
            {
                Rectangle area = new Rectangle(0, 0, this.Width, this.Height);
                TextRenderer.DrawText(e.Graphics, AlvaLix.Resource.Properties.Resources.MSG271, this.Font, area, Color.Gray, this.BackColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        #endregion

        #region 设计器

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScroll = true;
            this.AutoScrollMinSize = new Size(0, 46);
            this.Name = "FileListControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
