// Stands in for the agsXMPP library part protocol.iq.roster (roster query, subscription states, RosterManager), written from this project's callers.
using System.Collections.Generic;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.roster;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.iq.roster
{
    public enum SubscriptionType
    {
        none,
        to,
        from,
        both,
        remove
    }

    /// <summary>NONE is written as no ask attribute.</summary>
    public enum AskType
    {
        NONE,
        subscribe,
        unsubscribe
    }

    /// <summary>&lt;query xmlns="jabber:iq:roster"&gt;; its items are the project's FriendS.</summary>
    public class Roster : Element
    {
        public Roster()
        {
            TagName = "query";
            Namespace = XmppUri.ROSTER;
        }

        public List<FriendS> GetRoster()
        {
            return SelectElements<FriendS>();
        }
    }

    public class RosterIq : IQ
    {
        public RosterIq(IqType type) : base(type)
        {
            Query = new Roster();
            GenerateId();
        }
    }
}

namespace agsXMPP
{
    public class RosterManager
    {
        private readonly XmppClientConnection connection;

        public RosterManager(XmppClientConnection connection)
        {
            this.connection = connection;
        }

        public void AddRosterItem(Jid jid, string nickname, string group, IqCB cb, object data)
        {
            RosterItem item = new RosterItem();
            item.Jid = jid;
            item.Name = nickname;
            if (!string.IsNullOrEmpty(group)) item.AddGroup(group);
            Set(item, cb, data);
        }

        public void RemoveRosterItem(Jid jid, IqCB cb, object data)
        {
            RosterItem item = new RosterItem();
            item.Jid = jid;
            item.SetAttribute("subscription", SubscriptionType.remove.ToString());
            Set(item, cb, data);
        }

        private void Set(RosterItem item, IqCB cb, object data)
        {
            RosterIq iq = new RosterIq(IqType.set);
            iq.Query.AddChild(item);
            connection.IqGrabber.SendIq(iq, cb, data);
        }
    }

    public class PresenceManager
    {
        private readonly XmppClientConnection connection;

        public PresenceManager(XmppClientConnection connection)
        {
            this.connection = connection;
        }

        public void ApproveSubscriptionRequest(Jid to)
        {
            Send(to, PresenceType.subscribed, null);
        }

        public void Subscribe(Jid to)
        {
            Send(to, PresenceType.subscribe, null);
        }

        /// <summary>The message travels as the presence status.</summary>
        public void Subscribe(Jid to, string message)
        {
            Send(to, PresenceType.subscribe, message);
        }

        private void Send(Jid to, PresenceType type, string status)
        {
            Presence p = new Presence();
            p.To = to;
            p.Type = type;
            p.Status = status;
            connection.Send(p);
        }
    }
}
