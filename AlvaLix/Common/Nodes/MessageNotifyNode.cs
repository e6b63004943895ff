/*
 * A base tree node that reports unread messages for a chat session. Subclasses either pass a chat
 * group, which is stored when it is also a chat session, or override ChatSession. The arrival
 * event hooks the shared unread-queue list only while the node has listeners.
 */
using System;
using System.ComponentModel;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.ControlLib.Common.Trees.Nodes;
using AlvaLix.Entities;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Common.Nodes
{
    /// <summary>
    /// 可提示未读消息的结点，未读数取自会话的未读消息队列
    /// </summary>
    public abstract class MessageNotifyNode : TreeNodeBase, IMessageNotify
    {
        private readonly IChatSession chatSession;

        protected MessageNotifyNode(string text)
            : base(text)
        {
        }

        protected MessageNotifyNode(IChatGroup chatGroup)
            : base(chatGroup.Name)
        {
            // A group that is not an IChatSession leaves the session null, so the count stays 0
            // and no arrival event is raised.
            chatSession = chatGroup as IChatSession;
        }

        protected virtual IChatSession ChatSession
        {
            get { return chatSession; }
        }

        public int UnreadMessageCount
        {
            get
            {
                IChatSession session = ChatSession;
                return session == null || session.UnreadMessageQueue == null ? 0 : session.UnreadMessageQueue.MessageCount;
            }
        }

        private EventHandler messageArrived;

        /// <summary>
        /// 本结点会话的未读消息队列有新消息时引发
        /// </summary>
        public event EventHandler OnMessageArrived
        {
            add
            {
                // The node joins the static list on the first handler and leaves it after the
                // last, so the list holds no reference to a node that nobody listens to.
                if (messageArrived == null) UnreadMessageQueue.All.ListChanged += All_ListChanged;
                messageArrived += value;
            }
            remove
            {
                messageArrived -= value;
                if (messageArrived == null) UnreadMessageQueue.All.ListChanged -= All_ListChanged;
            }
        }

        private void All_ListChanged(object sender, ListChangedEventArgs<UnreadMessageQueue> e)
        {
            IChatSession session = ChatSession;
            EventHandler handler = messageArrived;
            // Deletions are ignored. A change counts only when its queue is this session's queue
            // by reference.
            if (e.ListChangedType != ListChangedType.ItemDeleted && session != null && e.Item == session.UnreadMessageQueue && handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool MsgRemoved
        {
            // This is also true for nodes without a session.
            get { return UnreadMessageCount == 0; }
        }
    }
}
