/*
 * Forms the base for chat windows: it builds the message view, input box, button bar and
 * right-hand tab container, and sends input through the chat manager. While open, the form is the
 * session's message view: OnLoad attaches it and replays the unread queue, and OnFormClosed
 * detaches it. Every incoming message goes through ProcessMessage, which moves to the UI thread,
 * handles typing and cancel notices, updates the local chat log and then shows the message.
 * Derived forms fill in the virtual hooks for echoes, files and history.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaLix.Common.RichTextBox;
using AlvaLix.ControlLib;
using AlvaLix.Daos.Local;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Services;
using AlvaLix.Services.Log;
using AlvaLix.Setting;
using AlvaLix.Skin;
using AlvaLix.Tools.IM.Control;

namespace AlvaLix.Tools.IM
{
    /// <summary>
    /// 聊天窗体的共同部分：消息框、输入框、发送，右侧的Tab容器。窗体打开期间它是会话的
    /// IMessageTaskView：收到的消息显示出来并记入本地聊天记录（已读），打开时先显示未读消息。
    /// </summary>
    public abstract class ChatFormBase : NormalFormBase, ISingletonForm, IMessageTaskView
    {
        private readonly IChatSession session;
        private readonly ChatScene scene;
        /// <summary>
        /// Clears the typing notice 5 seconds after the last typing message.
        /// </summary>
        private readonly Timer inputStatusTimer = new Timer();
        protected readonly ManagerPanelBase tabManager;
        protected readonly ToolStrip toolStrip = new ToolStrip();
        protected readonly RichTextBoxEx rtbChat = new RichTextBoxEx();
        protected readonly RichTextBoxEx rtbInput = new RichTextBoxEx();
        protected readonly Label lblStatus = new Label();
        private readonly Skin.ButtonBase btnSend = new Skin.ButtonBase();
        private readonly Skin.ButtonBase btnClose = new Skin.ButtonBase();

        protected ChatFormBase(IChatSession session, ChatScene scene, ManagerPanelBase tabManager)
        {
            this.session = session;
            this.scene = scene;
            this.tabManager = tabManager;
            Text = session.ChatterName;
            FormSystemBtnSet = FormSystemBtn.SystemAll;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(620, 480);
            MinimumSize = new Size(520, 380);
            Padding = new Padding(6, 30, 6, 6);

            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.Add("聊天记录", null, delegate { ShowHistory(); });
            rtbChat.Dock = DockStyle.Fill;
            rtbChat.ReadOnly = true;
            rtbChat.BackColor = SystemColors.Window;
            rtbChat.CanClearAll = true;
            rtbInput.Dock = DockStyle.Fill;
            rtbInput.KeyDown += rtbInput_KeyDown;
            rtbInput.TextChanged += delegate { OnInputChanged(); };
            btnSend.Text = "发送(&S)";
            btnSend.Click += delegate { Send(); };
            btnClose.Text = "关闭(&C)";
            btnClose.Click += delegate { Close(); };
            lblStatus.AutoSize = true;
            lblStatus.ForeColor = Color.Gray;
            lblStatus.Location = new Point(4, 8);
            inputStatusTimer.Interval = 5000;
            inputStatusTimer.Tick += delegate { inputStatusTimer.Stop(); lblStatus.Text = string.Empty; };

            FlowLayoutPanel buttonBar = new FlowLayoutPanel();
            buttonBar.Dock = DockStyle.Bottom;
            buttonBar.Height = 32;
            // Right-to-left flow puts Send at the far right, then Close, then the status label.
            buttonBar.FlowDirection = FlowDirection.RightToLeft;
            buttonBar.Controls.Add(btnSend);
            buttonBar.Controls.Add(btnClose);
            buttonBar.Controls.Add(lblStatus);
            Panel inputPanel = new Panel();
            inputPanel.Dock = DockStyle.Bottom;
            inputPanel.Height = 120;
            inputPanel.Controls.Add(rtbInput);
            // The button bar is added after the input box, so it is docked first at the bottom and
            // the input fills what remains.
            inputPanel.Controls.Add(buttonBar);
            Panel chatPanel = new Panel();
            chatPanel.Dock = DockStyle.Fill;
            chatPanel.Controls.Add(rtbChat);
            chatPanel.Controls.Add(toolStrip);
            chatPanel.Controls.Add(inputPanel);
            tabManager.Dock = DockStyle.Right;
            Controls.Add(chatPanel);
            // Added last, the tab container is docked first and takes the full height on the
            // right.
            Controls.Add(tabManager);
            ActiveControl = rtbInput;
        }

        public ISingletonObject SingletonObject
        {
            // Null when the session does not implement ISingletonObject.
            get { return session as ISingletonObject; }
        }

        /// <summary>
        /// 在右侧打开本会话的聊天记录页
        /// </summary>
        public abstract void ShowHistory();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The view is set before the unread messages are taken, so a message arriving in
            // between is posted to this form after them instead of being queued.
            session.MessageTaskView = this;
            // Works on a copy of the queue and clears the queue afterwards, so each unread message
            // is processed here once.
            foreach (IChatMessage message in session.UnreadMessageQueue.ToList())
            {
                ProcessMessage(message);
            }
            session.UnreadMessageQueue.Clear();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Clears the view only if it is still this form, so a view set by another window is
            // kept.
            if (session.MessageTaskView == this)
            {
                session.MessageTaskView = null;
            }
            inputStatusTimer.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Enter sends when it is pressed as the user's send-key setting names it (with or without
        /// Ctrl); the other Enter makes a new line.
        /// </summary>
        private void rtbInput_KeyDown(object sender, KeyEventArgs e)
        {
            // Read on every key press, so a changed setting applies at once: with CtrlEnter,
            // Ctrl+Enter sends and plain Enter breaks the line, and with the other setting it is
            // the reverse.
            bool ctrlEnterSends = ManagerFacade.SessionManager.Myself.UserBaseSetting.SendMessage == HotKeyType.SendHotKey.CtrlEnter;
            if (e.KeyCode == Keys.Enter && e.Control == ctrlEnterSends)
            {
                // Stops the Enter from also inserting a line break.
                e.SuppressKeyPress = true;
                Send();
            }
        }

        /// <summary>
        /// 发送输入框的内容，空消息不发送
        /// </summary>
        protected void Send()
        {
            // Input that is empty or only whitespace is not sent.
            if (rtbInput.Text.Trim().Length == 0)
            {
                return;
            }
            // The text goes without RTF: Mono's RichTextBox writes non-ASCII characters into RTF
            // in a form it cannot read back.
            IChatMessage message = ManagerFacade.ChatManager.SendMessage(session, scene, rtbInput.Text, null);
            OnMessageSent();
            // Appended here with true, whereas received messages in ProcessMessage pass false.
            ChatRichTextBox.AppendMessage(rtbChat, message, true);
            rtbInput.Clear();
            rtbInput.Focus();
        }

        protected virtual void OnMessageSent()
        {
        }

        protected virtual void OnInputChanged()
        {
        }

        /// <summary>
        /// 自己发出、又由服务器送回的消息（已经显示并记录过）
        /// </summary>
        protected virtual bool IsEcho(IChatMessage message)
        {
            return false;
        }

        /// <summary>
        /// 收到一个文件传送请求（尚未接收或拒绝）
        /// </summary>
        protected virtual void ReceiveFile(IFileChatMessage fileMessage)
        {
        }

        /// <summary>
        /// 发送方取消了文件传送
        /// </summary>
        protected virtual void FileCanceled(string sid)
        {
        }

        #region IMessageTaskView

        /// <summary>
        /// Order matters: echoes are dropped first, typing and cancel notices never reach the log,
        /// and then the message is logged before it is shown or handed on as a file request.
        /// </summary>
        public void ProcessMessage(IChatMessage message)
        {
            // Messages come from the message queue's thread and from file transfer threads.
            if (InvokeRequired)
            {
                // A form closing meanwhile has no handle to post to; posting would throw on the
                // message queue's thread.
                if (IsHandleCreated)
                {
                    // Posted asynchronously, so the calling thread does not wait for the UI.
                    BeginInvoke(new Action<IChatMessage>(ProcessMessage), message);
                }
                return;
            }
            if (IsEcho(message))
            {
                return;
            }
            ICustomMessage custom = message as ICustomMessage;
            if (custom != null && custom.CustomMessageType == CustomMsgType.InputStatus)
            {
                lblStatus.Text = "对方正在输入...";
                inputStatusTimer.Stop();
                // Stop followed by Start restarts the 5-second countdown, so the notice stays up
                // while typing messages keep arriving.
                inputStatusTimer.Start();
                return;
            }
            if (custom != null && (custom.CustomMessageType == CustomMsgType.FileCancelMessage || custom.CustomMessageType == CustomMsgType.OfflineFileCancel))
            {
                FileCanceled(custom.Body);
                return;
            }
            // A real message clears any typing notice.
            lblStatus.Text = string.Empty;
            // A message already stored (taken from the unread queue) is only marked read.
            if (message.Id > 0)
            {
                LogManagerFacade.ChatLogManager.ChangeUnread(message, false);
            }
            else if (message.Stored)
            {
                // A new message with Stored set is saved as read because it is being shown now; a
                // message with neither an Id nor Stored is shown but not logged.
                message.Unread = false;
                LogManagerFacade.ChatLogManager.Create(message);
            }
            IFileChatMessage fileMessage = message as IFileChatMessage;
            // A file message with no Status is a new transfer request; it goes to ReceiveFile and
            // is not printed as text.
            if (fileMessage != null && fileMessage.Status == null)
            {
                ReceiveFile(fileMessage);
                return;
            }
            // Messages with neither text nor RTF add nothing to the view.
            if (!string.IsNullOrEmpty(message.Body) || !string.IsNullOrEmpty(message.Rtf))
            {
                ChatRichTextBox.AppendMessage(rtbChat, message, false);
            }
        }

        public void GetChatImage(string sid)
        {
        }

        #endregion
    }
}
