/*
 * Uploads shared files to a work group, showing each file as a FileUploadItemControl in a vertical
 * scrolling list. A completed item marks success and asks the file-share manager to broadcast the
 * file name to the group. A cancelled item is removed. Closing yields OK if any upload completed,
 * Cancel otherwise.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlvaLix.ControlLib.Tools.IM.Control.Group;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Skin;

namespace AlvaLix.ControlLib.Tools.IM.WorkGroup
{
    /// <summary>
    /// 上传共享文件：加入的文件立即上传（每个文件一项），上传成功后通知组员；
    /// 有文件上传成功时以 OK 关闭，共享列表随之刷新
    /// </summary>
    public class UploadFileForm : NarrowTopFormBase
    {
        private readonly IWorkGroup workGroup;
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel();
        /// <summary>
        /// Set at the first completed upload and never reset.
        /// </summary>
        private bool uploaded;

        public UploadFileForm(IWorkGroup workGroup)
        {
            this.workGroup = workGroup;
            Text = "上传文件";
            ClientSize = new Size(300, 240);
            Padding = new Padding(4, 26, 4, 4);
            AllowDrop = true;
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.FlowDirection = FlowDirection.TopDown;
            panel.WrapContents = false;
            FlowLayoutPanel bar = new FlowLayoutPanel();
            bar.Dock = DockStyle.Bottom;
            bar.Height = 30;
            bar.FlowDirection = FlowDirection.RightToLeft;
            Skin.ButtonBase btnClose = new Skin.ButtonBase();
            btnClose.Text = "关闭";
            btnClose.Click += delegate { Close(); };
            Skin.ButtonBase btnAdd = new Skin.ButtonBase();
            btnAdd.Text = "添加文件...";
            btnAdd.Click += delegate { AddFiles(); };
            // Because the bar flows right to left, the close button, added first, sits at the far
            // right and the add button to its left.
            bar.Controls.Add(btnClose);
            bar.Controls.Add(btnAdd);
            // The bar is added last and so is docked first at the bottom; the list panel fills the
            // rest.
            Controls.Add(panel);
            Controls.Add(bar);
            // DialogResult is set however the form closes, so ShowDialog returns OK after any
            // completed upload, even when the user pressed the close button.
            FormClosing += delegate { DialogResult = uploaded ? DialogResult.OK : DialogResult.Cancel; };
        }

        /// <summary>
        /// Add is public, so direct callers bypass the empty-file check done in AddFiles.
        /// </summary>
        public void Add(FileInfo fileInfo)
        {
            FileUploadItemControl item = new FileUploadItemControl(workGroup, fileInfo);
            // Items are made as wide as the panel minus a vertical scrollbar, so they fit once
            // scrolling starts. The width is computed once per item and not updated on resize.
            item.Width = panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            item.OnUploadFileCompleted += delegate
            {
                uploaded = true;
                // fileInfo.Name is the name without its directory.
                ManagerFacade.FileShareManager.BrodcastUploadedFileMsg(workGroup.Jid, fileInfo.Name);
            };
            item.OnCanceledUploadFile += delegate { panel.Controls.Remove(item); };
            panel.Controls.Add(item);
        }

        private void AddFiles()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string fileName in dialog.FileNames)
                    {
                        FileInfo fileInfo = new FileInfo(fileName);
                        // Empty files cannot be shared.
                        if (fileInfo.Length > 0)
                        {
                            Add(fileInfo);
                        }
                    }
                }
            }
        }
    }
}
