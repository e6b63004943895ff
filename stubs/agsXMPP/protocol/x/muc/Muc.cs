// Stands in for the agsXMPP library part protocol.x.muc (XEP-0045 elements and MucManager), written from this project's callers.
using System.Collections.Generic;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.shim;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.x.data;
using agsXMPP.protocol.x.muc.iq.admin;
using agsXMPP.protocol.x.muc.iq.user;
using agsXMPP.Xml.Dom;
using AlvaLix.Enums;

namespace agsXMPP
{
    /// <summary>MUC status codes; the last two are this product's own (the company server sends them).</summary>
    public enum StatusCode
    {
        FullJidVisible = 100,
        你已经被移出聊天组 = 321,
        冲突退出组 = 409
    }
}

namespace agsXMPP.protocol.x.muc
{
    public enum Affiliation
    {
        none,
        member,
        admin,
        owner,
        outcast
    }

    /// <summary>&lt;x xmlns="http://jabber.org/protocol/muc#user"&gt; in room presences and messages.</summary>
    public class User : Element
    {
        public User()
        {
            TagName = "x";
            Namespace = XmppUri.MUC_USER;
        }

        public Item Item { get { return SelectSingleElement<Item>(); } }

        public Status Status { get { return SelectSingleElement<Status>(); } }

        public List<Status> StatusList { get { return SelectElements<Status>(); } }

        public Invite Invite { get { return SelectSingleElement<Invite>(); } }
    }

    public class Status : Element
    {
        public Status()
        {
            TagName = "status";
            Namespace = XmppUri.MUC_USER;
        }

        public StatusCode Code { get { return (StatusCode)GetAttributeInt("code"); } }
    }

    public class Invite : Element
    {
        public Invite()
        {
            TagName = "invite";
            Namespace = XmppUri.MUC_USER;
        }

        public Jid From { get { return GetAttributeJid("from"); } }

        public string Reason { get { return GetTag("reason"); } }
    }

    /// <summary>
    /// Rooms. Calls marked custom are this product's own; the company server answers them:
    /// RequestList: iq get to the room, &lt;query xmlns="http://x.jabber.org/protocol/muc#member"/&gt;; result: that
    ///   query with one &lt;item jid=".." (chatter attributes)/&gt; per member.
    /// AddRoomMember / RemoveRoomMember: iq set to the room with that query holding &lt;item jid=".."/&gt; (remove:
    ///   subscription="remove") per user, then a groupchat message to the room with SHIM headers
    ///   CustomMsgType=WorkGroupAddMember|WorkGroupDelMember, CustomMsgValue="jid;jid".
    /// SubmitForm / ChangeRoomNameAndDesc: muc#owner set of a submitted muc#roomconfig form (roomname, roomdesc, persistent).
    /// NotifyMemberRoomNameChanaged: groupchat message to the room, headers ChangeWorkGroupName / "name;description".
    /// Room presences carry status code 321 when the user was removed, 409 when a second login took the seat.
    /// </summary>
    public class MucManager
    {
        private readonly XmppClientConnection connection;

        public MucManager(XmppClientConnection connection)
        {
            this.connection = connection;
        }

        public void JoinRoom(Jid room, string nickname)
        {
            Presence p = new Presence();
            p.To = new Jid(room.User, room.Server, nickname);
            p.AddChild(new Element("x", null, XmppUri.MUC));
            connection.Send(p);
        }

        /// <summary>Asks the room for its configuration form; the callback's IQ comes from the room.</summary>
        public void CreateReservedRoom(Jid room, IqCB cb, object data)
        {
            SendIq(room, IqType.get, new Element("query", null, XmppUri.MUC_OWNER), cb, data);
        }

        public void SubmitForm(Jid room, string name, string description, IqCB cb, object data)
        {
            Data form = new Data(XDataFormType.submit);
            form.SetFieldValue("FORM_TYPE", XmppUri.MUC + "#roomconfig");
            form.SetFieldValue("muc#roomconfig_roomname", name);
            form.SetFieldValue("muc#roomconfig_roomdesc", description);
            form.SetFieldValue("muc#roomconfig_persistentroom", "1");
            SendIq(room, IqType.set, new Element("query", null, XmppUri.MUC_OWNER) { ChildNodes = { form } }, cb, data);
        }

        public void ChangeRoomNameAndDesc(Jid room, string name, string description, IqCB cb, object data)
        {
            SubmitForm(room, name, description, cb, data);
        }

        public void ChangeSubject(Jid room, string subject)
        {
            Message m = GroupMessage(room);
            m.Subject = subject;
            connection.Send(m);
        }

        public void NotifyMemberRoomNameChanaged(Jid room, string name, string description)
        {
            connection.Send(GroupMessage(room, CustomMessageFlag.WORK_GROUP_CHANGE_NAME, name + ";" + description));
        }

        public void Invite(Jid[] to, Jid room, string reason)
        {
            Message m = new Message();
            m.To = room;
            User x = new User();
            foreach (Jid j in to)
            {
                Element invite = new Element("invite", null);
                invite.SetAttribute("to", j);
                invite.AddChild(new Element("reason", reason));
                x.AddChild(invite);
            }
            m.AddChild(x);
            connection.Send(m);
        }

        public void ModifyList(Jid room, Item[] items)
        {
            Element query = new Element("query", null, XmppUri.MUC_ADMIN);
            foreach (Item i in items) query.AddChild(i);
            SendIq(room, IqType.set, query, null, null);
        }

        public void DestroyRoom(Jid room, string reason)
        {
            DestroyRoom(room, null, reason, null, null);
        }

        public void DestroyRoom(Jid room, Jid alternateVenue, string reason, IqCB cb, object data)
        {
            Element destroy = new Element("destroy");
            destroy.SetAttribute("jid", alternateVenue);
            destroy.AddChild(new Element("reason", reason));
            SendIq(room, IqType.set, new Element("query", null, XmppUri.MUC_OWNER) { ChildNodes = { destroy } }, cb, data);
        }

        public void RequestList(Jid room, IqCB cb, object data)
        {
            SendIq(room, IqType.get, new GroupMemberQuery(), cb, data);
        }

        public void AddRoomMember(Jid room, IList<Jid> members)
        {
            ChangeMembers(room, members, false, CustomMessageFlag.WORK_GROUP_ADD_MEMBER);
        }

        public void RemoveRoomMember(Jid room, List<Jid> members)
        {
            ChangeMembers(room, members, true, CustomMessageFlag.WORK_GROUP_DEL_MEMBER);
        }

        private void ChangeMembers(Jid room, IEnumerable<Jid> members, bool remove, string notice)
        {
            GroupMemberQuery query = new GroupMemberQuery();
            List<string> jids = new List<string>();
            foreach (Jid j in members)
            {
                GroupMemberS item = new GroupMemberS(j);
                if (remove) item.Subscription = SubscriptionType.remove;
                query.AddItem(item);
                jids.Add(j.ToString());
            }
            SendIq(room, IqType.set, query, null, null);
            connection.Send(GroupMessage(room, notice, string.Join(";", jids)));
        }

        private Message GroupMessage(Jid room, string type = null, string value = null)
        {
            Message m = new Message();
            m.To = room;
            m.Type = MessageType.groupchat;
            if (type != null)
            {
                m.Headers = new Headers();
                m.Headers.AddHeader(CustomMessageFlag.CUSTOM_MESSAGE_TYPE, type);
                m.Headers.AddHeader(CustomMessageFlag.CUSTOM_MESSAGE_VALUE, value);
            }
            return m;
        }

        private void SendIq(Jid room, IqType type, Element query, IqCB cb, object data)
        {
            IQ iq = new IQ(type);
            iq.GenerateId();
            iq.To = room;
            iq.Query = query;
            if (cb == null) connection.Send(iq);
            else connection.IqGrabber.SendIq(iq, cb, data);
        }
    }
}

namespace agsXMPP.protocol.x.muc.iq.admin
{
    /// <summary>A room &lt;item&gt; (muc#admin requests and the muc#user item of room presences).</summary>
    public class Item : Element
    {
        public Item()
        {
            TagName = "item";
            Namespace = XmppUri.MUC_ADMIN;
        }

        public Item(Affiliation affiliation, Jid jid) : this()
        {
            SetAttribute("affiliation", affiliation.ToString());
            Jid = jid;
        }

        public Jid Jid
        {
            get { return GetAttributeJid("jid"); }
            set { SetAttribute("jid", value); }
        }
    }
}
