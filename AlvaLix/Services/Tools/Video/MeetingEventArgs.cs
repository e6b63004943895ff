/*
 * Event data that carries a list of meetings together with an XMPP roster subscription type.
 * Handlers read both values through read-only properties.
 */
namespace AlvaLix.Services.Tools.Video
{
    using System;
    using System.Collections.Generic;
    using AlvaLix.Entities.Tools.Video.Impl;
    using agsXMPP.protocol.iq.roster;

    public class MeetingEventArgs : EventArgs
    {
        private List<Meeting> meetingList;
        private SubscriptionType subscriptionType;
        
        public MeetingEventArgs(List<Meeting> meetingList, SubscriptionType subscriptionType)
        {
            // Only null is rejected; an empty list is accepted.
            if (meetingList == null)
            {
                throw new ArgumentNullException("meetingList");
            }

            // The list is stored by reference rather than copied, so the raiser and the handlers
            // share the same list object.
            this.meetingList = meetingList;
            this.subscriptionType = subscriptionType;
        }

        public List<Meeting> Meetings
        {
            get
            {
                return this.meetingList;
            }
        }

        public SubscriptionType Subscription
        {
            get
            {
                return this.subscriptionType;
            }
        }
    }
}
