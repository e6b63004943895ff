/*
 * Runs a one-to-one chat window on top of ChatFormBase. It adds a send-file button, routes
 * incoming files and cancellations to a FileTabPage, and registers the peer as a recent contact
 * after a message is sent or files are picked. Typing sends a typing notice to the peer, throttled
 * through lastInputStatus.
 */
using System;
using System.Windows.Forms;
using agsXMPP.protocol.client;
using AlvaLix.Daos.Local;
using AlvaLix.Entities;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Tools.IM;
using AlvaLix.Tools.IM.Control;

namespace AlvaLix.Forms
{
    /// <summary>
    /// 一对一聊天窗体：右侧是对方名片，可打开聊天记录和传送文件页
    /// </summary>
    public class ChatForm : ChatFormBase
    {
        private readonly IChatter chatter;
        /// <summary>
        /// Starting at MinValue makes the first keystroke after opening pass the 5-second check.
        /// </summary>
        private DateTime lastInputStatus = DateTime.MinValue;

        public ChatForm(IChatter chatter)
            : base(chatter, ChatScene.OneToOne, new ChatManagerContainer(new ChatCardControl()))
        {
            this.chatter = chatter;
            // Inserting at index 0 puts the button first in the toolbar.
            toolStrip.Items.Insert(0, new ToolStripButton("发送文件", null, delegate { SendFile(); }));
        }

        public IChatter Chatter
        {
            get { return chatter; }
        }

        public override void ShowHistory()
        {
            tabManager.ShowTab<PrivateChatHistoryTabPage>();
        }

        private void SendFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The peer is registered only after files were picked; cancelling the dialog
                    // leaves recent contacts unchanged.
                    tabManager.ShowTab<FileTabPage>().Send(dialog.FileNames);
                    LogManagerFacade.RecentContactManager.Register(chatter);
                }
            }
        }

        protected override void ReceiveFile(IFileChatMessage fileMessage)
        {
            tabManager.ShowTab<FileTabPage>().Receive(fileMessage);
        }

        protected override void FileCanceled(string sid)
        {
            // GetTab rather than ShowTab, so a cancel does not open the file tab; when no file tab
            // exists the cancel is ignored.
            FileTabPage page = tabManager.GetTab<FileTabPage>();
            if (page != null)
            {
                page.Cancel(sid);
            }
        }

        protected override void OnMessageSent()
        {
            LogManagerFacade.RecentContactManager.Register(chatter);
        }

        /// <summary>
        /// 设置允许时，输入中最多每5秒告诉对方一次“正在输入”
        /// </summary>
        protected override void OnInputChanged()
        {
            // Example: keystrokes at 0 s, 3 s and 6 s send notices at 0 s and 6 s only; an empty
            // input box never sends one.
            if (rtbInput.TextLength == 0 || (DateTime.Now - lastInputStatus).TotalSeconds < 5
                || !ManagerFacade.SessionManager.Myself.UserBaseSetting.InputStatus)
            {
                return;
            }
            // Stamped only when a notice goes out, so the 5 seconds count from the last notice
            // sent.
            lastInputStatus = DateTime.Now;
            ManagerFacade.SessionManager.XmppConnection.Send(
                MsgExtensionFactory.Create(MessageType.chat, chatter.Jid, CustomMsgType.InputStatus, string.Empty));
        }
    }
}
