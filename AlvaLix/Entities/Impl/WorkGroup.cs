/*
 * Represents a chat work group: a static registry looked up by lowercased bare jid, member lists,
 * change events for name, introduction and announcement, and routing of incoming messages.
 * AppendMessage hands a message to MessageTaskView when one is set and otherwise queues it in the
 * WorkGroupUnreadMessageQueue built in the constructor, which UnreadMessageQueue exposes. The
 * Name, Introduction and Announcement setters store the value first and then raise their event,
 * even when the value is unchanged.
 */
using System;
using System.Collections.Generic;
using agsXMPP;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 工作组（群），按小写的bare jid登记在All中
    /// </summary>
    public class WorkGroup : ChatGroup, IWorkGroup
    {
        private static InstanceDic<string, IWorkGroup> all = new InstanceDic<string, IWorkGroup>();

        public static InstanceDic<string, IWorkGroup> All
        {
            get { return all; }
        }

        public static IWorkGroup FindWorkGroup(string bare)
        {
            IWorkGroup workGroup;
            // The key is lowercased, so FindWorkGroup finds only entries stored under a lowercase
            // key; a missing group yields null and a null bare throws.
            all.TryGetValue(bare.ToLower(), out workGroup);
            return workGroup;
        }

        public event EventHandler<EventArgs> OnGroupNameChanged;
        public event EventHandler<EventArgs> OnGroupIntroductionChanged;
        public event EventHandler<EventArgs> OnAnnouncementChanged;

        private WorkGroupUnreadMessageQueue unreadMessageQueue;
        private string name;
        private string introduction;
        private string announcement;

        public WorkGroup(Jid jid)
        {
            Jid = jid;
            Members = new ListEx<IChatGroupMember>();
            InvitedMembers = new List<IChatGroupMember>();
            RemoveMembers = new List<IChatGroupMember>();
            // The queue is bound to this group, so it exists before any message arrives.
            unreadMessageQueue = new WorkGroupUnreadMessageQueue(this);
        }

        public override string Name
        {
            get { return name; }
            // Storing before raising lets handlers read the new name from the sender.
            set { name = value; Raise(OnGroupNameChanged); }
        }

        public string Introduction
        {
            get { return introduction; }
            set { introduction = value; Raise(OnGroupIntroductionChanged); }
        }

        public string Announcement
        {
            get { return announcement; }
            set { announcement = value; Raise(OnAnnouncementChanged); }
        }

        private void Raise(EventHandler<EventArgs> handler)
        {
            // The handler arrives as a copy of the event field, so the null check and the call see
            // the same delegate.
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public int GroupNumber { get; set; }

        public ListEx<IChatGroupMember> Members { get; set; }

        public List<IChatGroupMember> InvitedMembers { get; set; }

        public List<IChatGroupMember> RemoveMembers { get; set; }

        public IChatGroupMember FindMember(Jid jid)
        {
            // Members without a Chatter are skipped and the bare jids are compared exactly, case
            // included; null when no member matches.
            return Members.Find(m => m.Chatter != null && m.Chatter.Jid.Bare == jid.Bare);
        }

        public Jid OwnerJid { get; set; }

        public GroupMessageRemindWay MessageRemindWay { get; set; }

        public string NoteName { get; set; }

        public IMessageTaskView MessageTaskView { get; set; }

        public void AppendMessage(IChatMessage message)
        {
            // Messages go to the open view when there is one and are queued as unread when there
            // is not.
            if (MessageTaskView != null)
                MessageTaskView.ProcessMessage(message);
            else
                unreadMessageQueue.Enqueue(message);
        }

        public UnreadMessageQueue UnreadMessageQueue
        {
            get { return unreadMessageQueue; }
        }

        public string ChatterName
        {
            get { return Name; }
        }

        public object Clone()
        {
            // Shallow copy: the clone shares the member lists, the unread queue and the event
            // subscribers with this group.
            return MemberwiseClone();
        }
    }
}
