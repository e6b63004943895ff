using System;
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

        public event EventHandler OnMessageArrived;

        public bool MsgRemoved
        {
            get { return UnreadMessageCount == 0; }
        }
    }
}
