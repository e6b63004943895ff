/*
 * Transfer tab that holds one control per file being sent or received, stacked top-down in a
 * scrolling panel and keyed by Sid in a dictionary. Send and Receive create and register the
 * controls, and a control's transfer event removes and disposes it. Once no controls remain, the
 * tab asks its container to close it. A cancel from the sender is routed to the matching receive
 * control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlvaLix.Entities;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Tools.IM.Tab;

namespace AlvaLix.Tools.IM.Control
{
    /// <summary>
    /// 传送文件页：每个发送或接收中的文件一项，按文件标识（Sid）登记；传送结束即移除，
    /// 全部结束后关闭本页
    /// </summary>
    [ToolboxItem(false)]
    public class FileTabPage : TabPageBase, IFileTabPage
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel();
        private readonly Dictionary<string, FileControlBase> fileControlDictionary = new Dictionary<string, FileControlBase>();

        public FileTabPage()
        {
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            panel.FlowDirection = FlowDirection.TopDown;
            panel.WrapContents = false;
            Controls.Add(panel);
            Size = new Size(280, 360);
        }

        public override string Title
        {
            get { return "传送文件"; }
        }

        public Dictionary<string, FileControlBase> FileControlDictionary
        {
            get { return fileControlDictionary; }
        }

        public void Send(string fileName)
        {
            // The control is added before StartSend, so it is registered before its transfer can
            // raise the end event.
            SendFileControl control = new SendFileControl(Chatter, fileName, ShellImages.GetImage(fileName));
            Add(control);
            control.StartSend();
        }

        public void Send(string[] fileNames)
        {
            foreach (string fileName in fileNames)
            {
                Send(fileName);
            }
        }

        public void Receive(IFileChatMessage fileMessage)
        {
            // A repeated request for a Sid already listed is ignored.
            if (!fileControlDictionary.ContainsKey(fileMessage.Sid))
            {
                Add(new ReceiveFileControl(Chatter, fileMessage as IReceiveFileMessage, ShellImages.GetImage(fileMessage.FileName)));
            }
        }

        /// <summary>
        /// 发送方取消了传送：结束该文件的接收
        /// </summary>
        public void Cancel(string sid)
        {
            FileControlBase control;
            // A null or unknown Sid does nothing, and only receive controls are told of the
            // cancel.
            if (sid != null && fileControlDictionary.TryGetValue(sid, out control))
            {
                (control as ReceiveFileControl)?.CanceledBySender();
            }
        }

        private void Add(FileControlBase control)
        {
            // The width leaves room for the vertical scroll bar, so no horizontal scrolling
            // appears.
            control.Width = panel.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            control.OnRiseTransferFileEvent += control_OnRiseTransferFileEvent;
            // The indexer replaces an entry with the same Sid rather than throwing.
            fileControlDictionary[control.Sid] = control;
            panel.Controls.Add(control);
        }

        private void control_OnRiseTransferFileEvent(object sender, FileTransferEventArgs e)
        {
            FileControlBase control = sender as FileControlBase;
            fileControlDictionary.Remove(control.Sid);
            panel.Controls.Remove(control);
            control.Dispose();
            // The tab closes only after the last transfer ends, and only when it has a container
            // to close through.
            if (fileControlDictionary.Count == 0 && TabContainer != null)
            {
                TabContainer.CloseTab(this);
            }
        }
    }
}
