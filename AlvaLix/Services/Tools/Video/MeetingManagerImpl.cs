/*
 * Exchanges meeting IQs with the server in both directions. The constructor subscribes to the
 * connection's incoming IQs, so from the first read of Instance on, each pushed set carrying a
 * MeetingQuery is acknowledged and its items are raised as Meeting objects. Outgoing calls share
 * the private Send, which copies a Meeting into a query item when one is given and waits for the
 * reply. GetMeetings and CreateMeeting let an IqException through, while ModifyMeeting and
 * DeleteMeeting log it and return false.
 */
using System;
using System.Collections.Generic;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Entities.Tools.Video.Impl;
using AlvaLix.Xmpp.Exceptions;
using AlvaLix.Xmpp.Protocol.Iq.Video;

namespace AlvaLix.Services.Tools.Video
{
    /// <summary>
    /// Meetings kept by the server (jabber:x:iq:meeting): get lists them; set creates an item
    /// without serial, changes one with serial, or removes one with subscription="remove". A set
    /// pushed by the server announces meetings and raises NewMeetingsOccurred.
    /// </summary>
    class MeetingManagerImpl : ManagerBase, IMeetingManager
    {
        /// <summary>
        /// Created on first use by the getter; creating it also starts listening for server pushes.
        /// </summary>
        private static MeetingManagerImpl instance;
        public static MeetingManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MeetingManagerImpl();
                }
                return instance;
            }
        }

        public event EventHandler<MeetingEventArgs> NewMeetingsOccurred;

        private MeetingManagerImpl()
        {
            Connection.OnIq += new IqHandler(Connection_OnIq);
        }

        private void Connection_OnIq(object sender, IQ iq)
        {
            if (iq.Type != IqType.set || !(iq.Query is MeetingQuery))
            {
                return;
            }
            List<MeetingS> items = (iq.Query as MeetingQuery).GetItemList();
            // The result echoes the push's MsgId so the server can match the answer, and it is
            // sent before the event so a handler cannot hold it back.
            IQ result = new IQ(IqType.result);
            result.To = iq.From;
            result.MsgId = iq.MsgId;
            Connection.Send(result);
            if (NewMeetingsOccurred != null && items.Count > 0)
            {
                // All converted meetings share the first item's Subscription in the event args; a
                // push with no items raises nothing.
                NewMeetingsOccurred(this, new MeetingEventArgs(items.ConvertAll(s => new Meeting(s)), items[0].Subscription));
            }
        }

        public Meeting CreateMeeting(Meeting meeting)
        {
            // A fresh MeetingS with no serial makes this a create; a reply without an item gives
            // null.
            MeetingS reply = Send(IqType.set, meeting, new MeetingS()).GetItem();
            return reply == null ? null : new Meeting(reply);
        }

        public bool ModifyMeeting(Meeting meeting)
        {
            return TrySend(meeting, new MeetingS());
        }

        public bool DeleteMeeting(Meeting meeting)
        {
            // Takes the same path as ModifyMeeting; only the item's subscription is remove.
            return TrySend(meeting, new MeetingS(SubscriptionType.remove));
        }

        public List<Meeting> GetMeetings()
        {
            // A null item leaves the query empty and never touches meeting, so passing null
            // meeting is allowed here.
            return Send(IqType.get, null, null).GetItemList().ConvertAll(s => new Meeting(s));
        }

        private bool TrySend(Meeting meeting, MeetingS item)
        {
            try
            {
                Send(IqType.set, meeting, item);
                return true;
            }
            catch (IqException ex)
            {
                Util.LogManager.AddError(ex.ToString());
                return false;
            }
        }

        private MeetingQuery Send(IqType type, Meeting meeting, MeetingS item)
        {
            MeetingIq iq = new MeetingIq();
            iq.Type = type;
            iq.From = Connection.MyJID;
            iq.To = new Jid(Connection.Server);
            if (item != null)
            {
                // meeting must be non-null whenever item is, since its fields are copied into the
                // item.
                meeting.CopyTo(item);
                iq.Query.AddItem(item);
            }
            return SessionManager.Session.SendIq(iq).Query as MeetingQuery;
        }
    }
}
