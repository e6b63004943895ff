/*
 * Shows one incoming file transfer request in a chat window, with links to accept, save as and
 * reject. Accepting hides every link except cancel, shows the progress bar and answers the request
 * through the FileTarget. Progress then reaches UpdateProgress through the base class. Reject, a
 * local cancel and a cancel from the sender each end the control through EndProcess, each with its
 * own status.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services.FileTransfer;
using AlvaLix.Services.Impl;
using AlvaLix.Skin;
using AlvaLix.Util;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// 收到的一个文件传送请求：接收（存入接收文件夹）、另存为或拒绝，接收中显示进度，可取消
    /// </summary>
    [ToolboxItem(false)]
    public class ReceiveFileControl : FileControlBase
    {
        private readonly FileTarget fileTarget;
        private readonly Label lblInfo = new Label();
        private readonly Label lblProgressInfo = new Label();
        private readonly ProgressBarExt progressBar = new ProgressBarExt();
        private readonly FlowLayoutPanel links = new FlowLayoutPanel();
        private readonly LinkLabel lnkCancel;

        public ReceiveFileControl(IChatSession chatSession, IReceiveFileMessage fileMessage, Image image)
            : base(chatSession, image)
        {
            // The message is cast to the concrete ReceiveFileMessage, so any other
            // IReceiveFileMessage implementation throws InvalidCastException here.
            fileTarget = new FileTarget(fileMessage.Initiator, (ReceiveFileMessage)fileMessage, true);
            Size = new Size(260, 96);
            PictureBox picImage = new PictureBox();
            picImage.Image = image;
            picImage.SizeMode = PictureBoxSizeMode.Zoom;
            picImage.SetBounds(3, 4, 32, 32);
            lblInfo.SetBounds(40, 4, 215, 32);
            lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            // For example, an online request for report.pdf reads 接收文件请求：report.pdf followed by
            // the HRSize text in brackets; offline files use the 离线文件： prefix instead.
            lblInfo.Text = (fileMessage.IsOffline ? "离线文件：" : "接收文件请求：") + fileMessage.FileName + " (" + StringUtils.HRSize(fileMessage.FileSize) + ")";
            progressBar.SetBounds(3, 42, 252, 13);
            progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Visible = false;
            lblProgressInfo.SetBounds(3, 58, 252, 14);
            links.SetBounds(3, 72, 252, 20);
            // Accept(null) keeps the FileTarget's own save path, while SaveAs passes the path
            // picked in the dialog.
            AddLink("接收", delegate { Accept(null); });
            AddLink("另存为", delegate { SaveAs(); });
            // Reject answers the initiate request with false; no transfer was started, so nothing
            // is cancelled before EndProcess.
            AddLink("拒绝", delegate { fileTarget.ReplyInitiate(false); EndProcess(FileTransferStatus.Rejected); });
            lnkCancel = AddLink("取消", delegate { CancelTansferFile(); });
            // Cancel starts hidden and only becomes visible once Accept has started receiving.
            lnkCancel.Visible = false;
            Controls.AddRange(new System.Windows.Forms.Control[] { picImage, lblInfo, progressBar, lblProgressInfo, links });
        }

        public override FileTransferBase FileTransfer
        {
            get { return fileTarget; }
        }

        private LinkLabel AddLink(string text, LinkLabelLinkClickedEventHandler click)
        {
            LinkLabel link = new LinkLabel();
            link.Text = text;
            link.AutoSize = true;
            link.LinkClicked += click;
            links.Controls.Add(link);
            return link;
        }

        private void SaveAs()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                // The dialog suggests only the file name part of the incoming name, not any folder
                // in it.
                dialog.FileName = Path.GetFileName(fileTarget.FileName);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    Accept(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// 接收文件；不另存时存入默认的接收文件夹
        /// </summary>
        private void Accept(string saveFilePath)
        {
            if (saveFilePath != null)
            {
                fileTarget.SaveFilePath = saveFilePath;
            }
            // Hiding every link except cancel stops the request from being answered a second time
            // while the file arrives.
            foreach (System.Windows.Forms.Control link in links.Controls)
            {
                link.Visible = link == lnkCancel;
            }
            progressBar.Visible = true;
            fileTarget.ReplyInitiate(true);
        }

        protected override void UpdateProgress(object sender, int percent, long fileSize, string rate, long transmittedSize)
        {
            progressBar.Value = percent;
            // The label reads the rate, three spaces, then the transmitted size / total size, both
            // in HRSize form.
            lblProgressInfo.Text = string.Format("{0}   {1} / {2}", rate, StringUtils.HRSize(transmittedSize), StringUtils.HRSize(fileSize));
        }

        public override void CancelTansferFile()
        {
            fileTarget.CancelTransfer();
            EndProcess(FileTransferStatus.CanceledByReceive);
        }

        /// <summary>
        /// 发送方取消了发送
        /// </summary>
        public void CanceledBySender()
        {
            // The sender has already stopped, so the target is only disposed, not asked to cancel,
            // before the control ends with CanceledBySender.
            fileTarget.Dispose();
            EndProcess(FileTransferStatus.CanceledBySender);
        }
    }
}
