/*
 * Receives XMPP messages and other queued objects on one background worker and routes each one to
 * chat, announcement or invitation handling according to its type. The connection's OnMessage
 * handler and other callers add items through Enqueue, which takes syncRoot and signals an
 * AutoResetEvent. The worker waits on that event, dequeues under the same lock, and handles items
 * in arrival order. Department, work group and private messages are checked against known
 * departments, groups and chatters, then wrapped as CustomMessage or TextChatMessage.
 * ProcessChatSession finishes them by handing them to an open view, or by logging and buffering
 * them on the session.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.client;
using AlvaLix.Daos.Local;
using AlvaLix.Util;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM.Impl;
using AlvaLix.Services.Impl;
using AlvaLix.Services.Log;
using AlvaLix.Entities.Tools.IM;
using agsXMPP;
using agsXMPP.protocol.x.muc;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities.Help;

namespace AlvaLix.Services.Tools.Impl
{
    /// <summary>
    /// 监听メール表示類型のメッセージ
    /// </summary>
    public class XmppMessageQueue : Queue<object>
    {
        /// <summary>
        /// A private chat whose sender JID starts with this prefix is not registered as a recent
        /// contact.
        /// </summary>
        private const string SMS_BOT = "sms@";

        Thread thread;
        /// <summary>
        /// Starts unsignalled. Each Set lets one WaitOne of the worker pass and then resets itself.
        /// </summary>
        AutoResetEvent are = new AutoResetEvent(false);
        private readonly object syncRoot = new object();
        public XmppMessageQueue(SessionManager sessionManager)
        {
            // A message that arrives before the worker reaches WaitOne is not lost, because the
            // event stays set until the worker consumes it.
            sessionManager.XmppConnection.OnMessage += new MessageHandler(XmppConnection_OnMessage);
            thread = new System.Threading.Thread(new ThreadStart(Process));
            // A background thread, so the endless loop does not keep the process alive at exit.
            thread.IsBackground = true;
            thread.Start();
        }

        private void XmppConnection_OnMessage(object sender, agsXMPP.protocol.client.Message msg)
        {
            Enqueue(msg);
        }

        /// <summary>
        /// This method hides Queue&lt;object&gt;.Enqueue rather than overriding it. Only calls made
        /// through an XmppMessageQueue reference take the lock and wake the worker.
        /// </summary>
        public void Enqueue(object obj)
        {
            lock (syncRoot)
            {
                base.Enqueue(obj);
            }
            // Wakes the worker after the item is queued; a signal set while the worker is draining
            // makes it drain again.
            are.Set();
        }

        private void Process()
        {
            while (true)
            {
                are.WaitOne();
                while (this.Count > 0)
                {
                    object obj;
                    lock (syncRoot)
                    {
                        obj = this.Dequeue();
                    }
                    // Runs outside the lock, so Enqueue is not held up by sound playback or
                    // message handling.
                    ProcessMessage(obj);
                }
            }
        }

        private void ProcessMessage(object obj)
        {
            // A file chat message plays the chat sound without checking SoundOpen and goes
            // straight to its chat session. Its sender is registered as a recent contact when the
            // chatter is known.
            if (obj is IFileChatMessage)
            {
                IChatMessage chatMessage = obj as IFileChatMessage;
                PlaySound(MessageType.chat);
                ProcessChatSession(chatMessage);
                IChatter chatter = AlvaLix.Entities.Impl.Chatter.FindChatter(chatMessage.ChatterBare);
                if (chatter != null)
                {
                    LogManagerFacade.RecentContactManager.Register(chatter);
                }
            }
            if (obj is agsXMPP.protocol.client.Message)
            {
                agsXMPP.protocol.client.Message msg = obj as agsXMPP.protocol.client.Message;
                CustomMsgType customMsgType = msg.GetCustomMsgType();
                // Sound follows the user's SoundOpen setting and is skipped for the ipcc and pcr
                // custom types. PlaySound itself has sounds only for the announce, user and chat
                // types.
                if (ManagerFacade.SessionManager.Myself.UserBaseSetting.SoundOpen && customMsgType != CustomMsgType.ipcc && customMsgType != CustomMsgType.pcr)
                {
                    PlaySound(msg.Type);
                }
                // A normal-type message gets the sound check and nothing else.
                if (msg.Type == MessageType.normal)
                {
                    return;
                }
                else if (msg.Type == MessageType.announce)
                {
                    // An announce that carries a MUC user element is handled as a work group
                    // invitation and is not stored as an announcement.
                    if (msg.HasTag(typeof(agsXMPP.protocol.x.muc.User)))
                    {
                        ProcessWorkGroupInviteMsg(msg);
                        return;
                    }
                    ProcessAnnouncement(new Announcement(msg));
                }
                else if (msg.Type == MessageType.groupchat)
                {
                    ProcessWorkGroupChatMsg(msg);
                }
                else if (msg.Type == MessageType.user)
                {
                    ProcessDepartmentMsg(msg);
                }
                else if (msg.Type == MessageType.chat)
                {
                    ProcessPrivateMsg(msg);
                }
            }
        }

        /// <summary>
        /// If a view is open for the session, it takes the message as is. Otherwise the message is
        /// written to the chat log when Stored is set, and appended to the session's queue when
        /// NeedAppendMsgQueue is set; the two flags are independent.
        /// </summary>
        private void ProcessChatSession(IChatMessage chatMessage)
        {
            if (chatMessage.ChatSession.MessageTaskView != null)
            {
                chatMessage.ChatSession.MessageTaskView.ProcessMessage(chatMessage);
            }
            else
            {
                if (chatMessage.Stored)
                {
                    LogManagerFacade.ChatLogManager.Create(chatMessage);
                }
                if (chatMessage.NeedAppendMsgQueue)
                {
                    chatMessage.ChatSession.AppendMessage(chatMessage);
                }
            }
        }

        private void ProcessWorkGroupInviteMsg(agsXMPP.protocol.client.Message msg)
        {
            User muWorkGroup = msg.SelectSingleElement<User>();
            // Only MUC user elements that hold an Invite are handled. The group JID is the message
            // sender, a missing reason becomes an empty string, and the work groups for that JID
            // are then requested.
            if (muWorkGroup.HasTag<Invite>())
            {
                Jid workGroupJid = msg.From;
                string reason = muWorkGroup.Invite.Reason ?? string.Empty;
                var fromJid = muWorkGroup.Invite.From;
                new InviteJoinGroupMessage(workGroupJid, fromJid, reason);
                ManagerFacade.WorkGroupManager.RequestWorkGroups(workGroupJid);
            }
        }

        private void ProcessAnnouncement(IAnnouncement announcement)
        {
            LogManagerFacade.AnnouncementManager.Dao.Create(announcement);
            NotifyMessageBox.Instance.AddFirst(announcement);
        }

        private void ProcessDepartmentMsg(agsXMPP.protocol.client.Message msg)
        {
            // The user part of the sender JID is parsed as the department's numeric key. Messages
            // from departments not in Department.All, or not the user's own, are dropped.
            long jidStr = long.Parse(msg.From.User);
            IDepartment department = null;
            if (AlvaLix.Entities.Impl.Department.All.ContainsKey(jidStr))
            {
                department = AlvaLix.Entities.Impl.Department.All[jidStr];
            }
            if (department == null)
            {
                return;
            }

            // 且为自己部门
            if (!ManagerFacade.SessionManager.Myself.IsMySelfDepartment(department))
            {
                return;
            }

            // The resource part names the sending member; an empty resource or an unknown member
            // drops the message.
            string accountName = msg.From.Resource;
            if (string.IsNullOrEmpty(accountName))
            {
                return;
            }

            string memberName = this.GetAccountName(accountName, ref msg);
            if (string.IsNullOrEmpty(memberName))
            {
                return;
            }

            DateTime dateTime = ManagerFacade.TimerManager.Now;
            ChatMessageType chatMsgType = ChatMessageType.TextChatMessage;
            chatMsgType = msg.GetChatMsgType();
            IChatMessage chatMessage;
            // Custom messages keep their parsed type and their default unread state. Any other
            // type is built as a text message, takes the delay stamp if one is present, gets
            // TextChatMessage as its MessageFlag and is marked read.
            switch (chatMsgType)
            {
                case Daos.Local.ChatMessageType.CustomMessage:
                    chatMessage = new CustomMessage(msg, dateTime, ChatScene.DepartmentGroup, memberName, department, msg.GetCustomMsgType());
                    break;
                default:
                    if (msg.XDelay != null)
                    {
                        dateTime = msg.XDelay.Stamp;
                    }
                    chatMessage = new TextChatMessage(msg, dateTime, ChatScene.DepartmentGroup, memberName, department);
                    chatMsgType = ChatMessageType.TextChatMessage;
                    chatMessage.Unread = false;
                    break;
            }
            chatMessage.MessageFlag = ((ChatMessageType)chatMsgType);
            ProcessChatSession(chatMessage);
        }

        private void ProcessWorkGroupChatMsg(agsXMPP.protocol.client.Message msg)
        {
            if (msg.MucUser != null)
            {
                // Group messages whose MUC status list includes FullJidVisible are ignored.
                if (msg.MucUser.StatusList.Exists(
                    delegate(Status s)
                    {
                        return s.Code == StatusCode.FullJidVisible;
                    }))
                {
                    return;
                }
            }
            IWorkGroup workGroup = WorkGroup.FindWorkGroup(msg.From.Bare);
            if (workGroup == null)
            {
                return;
            }

            string accountName = msg.From.Resource;
            string memberName = this.GetAccountName(accountName, ref msg);
            if (string.IsNullOrEmpty(memberName))
            {
                return;
            }

            DateTime dateTime = ManagerFacade.TimerManager.Now;
            IChatMessage chatMessage;
            ChatMessageType chatMsgType = msg.GetChatMsgType();
            // As in ProcessDepartmentMsg, only non-custom messages take the delay stamp. Here
            // MessageFlag and Unread are left as the constructors set them.
            switch (chatMsgType)
            {
                case Daos.Local.ChatMessageType.CustomMessage:
                    chatMessage = new CustomMessage(msg, dateTime, ChatScene.WorkGroup, memberName, workGroup, msg.GetCustomMsgType());
                    break;
                default:
                    if (msg.XDelay != null)
                    {
                        dateTime = msg.XDelay.Stamp;
                    }
                    chatMessage = new TextChatMessage(msg, dateTime, ChatScene.WorkGroup, memberName, workGroup);
                    break;
            }
            ProcessChatSession(chatMessage);
        }

        private string GetAccountName(string accountName, ref agsXMPP.protocol.client.Message msg)
        {
            // Builds the member JID from the account name and the session's server. It overwrites
            // msg.To with this JID before the caller wraps the message, even when no member is
            // found.
            Jid from = new Jid(accountName, ManagerFacade.SessionManager.Server, null);
            msg.To = from;
            IChatter member = Chatter.FindChatter(from.Bare);
            if (member != null)
            {
                return member.Name;
            }
            return null;
        }

        private void PlaySound(MessageType msgType)
        {
            // The announce and user types play the system message sound and chat plays the IM
            // sound; other types play nothing.
            if (msgType == MessageType.announce || msgType == MessageType.user)
            {
                SoundsHelper.PlaySystemMsgArrivalSync();
            }
            else if (msgType == MessageType.chat)
            {
                SoundsHelper.PlayImMsgArrivalSync();
            }
        }

        private void ProcessPrivateMsg(agsXMPP.protocol.client.Message msg)
        {
            // Messages from senders that are not known chatters are dropped before any message
            // object is built.
            IChatter chatter = Chatter.FindChatter(msg.From.Bare);
            if (chatter == null)
            {
                return;
            }

            DateTime dateTime = ManagerFacade.TimerManager.Now;
            string memberName = LogManagerFacade.ChatLogManager.GetSenderName(chatter);
            ChatMessageType chatMsgType = msg.GetChatMsgType();
            IChatMessage chatMessage;
            switch (chatMsgType)
            {
                case Daos.Local.ChatMessageType.CustomMessage:
                    chatMessage = new CustomMessage(msg, dateTime, ChatScene.OneToOne, memberName, chatter, msg.GetCustomMsgType());
                    break;
                default:
                    if (msg.XDelay != null)
                    {
                        dateTime = msg.XDelay.Stamp;
                    }
                    chatMessage = new TextChatMessage(msg, dateTime, ChatScene.OneToOne, memberName, chatter);
                    break;
            }
            // The sender is registered as a recent contact before session handling, except for the
            // SMS bot JID.
            if (!chatter.Jid.ToString().StartsWith(SMS_BOT))
            {
                LogManagerFacade.RecentContactManager.Register(chatter);
            }
            ProcessChatSession(chatMessage);
        }
        
    }
}
