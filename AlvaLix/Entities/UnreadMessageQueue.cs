/*
 * Holds one conversation's unread messages in arrival order and keeps a static list of the queues
 * that have any. Enqueue lists a queue on its first message and resets its entry on later ones;
 * Clear empties the queue and unlists it. Subclasses bind a queue to a chatter or a department,
 * take its bare jid as Key and build a notification title from the name and count.
 */
using System.Collections;
using System.Collections.Generic;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 一个会话的未读消息队列；有未读消息的队列登记在All中
    /// </summary>
    public abstract class UnreadMessageQueue : INotifiable, IEnumerable<IChatMessage>
    {
        private static ListEx<UnreadMessageQueue> all = new ListEx<UnreadMessageQueue>();

        public static ListEx<UnreadMessageQueue> All
        {
            get { return all; }
        }

        /// <summary>
        /// Readonly, so the same queue instance lives as long as this object.
        /// </summary>
        private readonly Queue<IChatMessage> messages = new Queue<IChatMessage>();

        protected UnreadMessageQueue(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }

        public abstract Tools.IM.IChatSession ChatSession { get; }

        public int MessageCount
        {
            get { return messages.Count; }
        }

        public void Enqueue(IChatMessage message)
        {
            messages.Enqueue(message);
            // A listed queue is reset in place rather than added again, so Enqueue keeps each
            // queue in All at most once.
            if (all.Contains(this))
                all.ResetItem(this);
            else
                all.Add(this);
        }

        /// <summary>
        /// 消息已被读取（聊天窗体打开）：清空并移出All
        /// </summary>
        public void Clear()
        {
            messages.Clear();
            // Removing from All happens together with clearing, so All only holds queues that
            // still have messages.
            all.Remove(this);
        }

        public abstract string GetNotifyTitle();

        /// <summary>
        /// Enumeration walks the messages oldest first and leaves them in the queue.
        /// </summary>
        public IEnumerator<IChatMessage> GetEnumerator()
        {
            return messages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class ChatUnreadMessageQueue : UnreadMessageQueue
    {
        private Chatter chatter;

        public ChatUnreadMessageQueue(Chatter chatter)
            : base(chatter.Jid.Bare)
        {
            this.chatter = chatter;
        }

        public override Tools.IM.IChatSession ChatSession
        {
            get { return chatter; }
        }

        public override string GetNotifyTitle()
        {
            // A nickname N with 3 queued messages gives the title N(3).
            return chatter.Nickname + "(" + this.MessageCount + ")";
        }
    }

    public class DepartmentUnreadMessageQueue : UnreadMessageQueue
    {
        private Department department;

        public DepartmentUnreadMessageQueue(Department department)
            : base(department.Jid.Bare)
        {
            this.department = department;
        }

        public override Tools.IM.IChatSession ChatSession
        {
            get { return department; }
        }

        public override string GetNotifyTitle()
        {
            // Same form as the chat title, using the department name.
            return department.Name + "(" + this.MessageCount + ")";
        }
    }
}
