// Stands in for the agsXMPP library part protocol.Base (stanza and roster item bases), written from this project's callers.
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.Base
{
    /// <summary>Addressing shared by iq, message and presence.</summary>
    public abstract class Stanza : Element
    {
        public Jid From
        {
            get { return GetAttributeJid("from"); }
            set { SetAttribute("from", value); }
        }

        public Jid To
        {
            get { return GetAttributeJid("to"); }
            set { SetAttribute("to", value); }
        }

        public string MsgId
        {
            get { return GetAttribute("id"); }
            set { SetAttribute("id", value); }
        }

        public void GenerateId()
        {
            MsgId = XmppUri.NextId();
        }

        public void SwitchDirection()
        {
            Jid from = From;
            From = To;
            To = from;
        }
    }

    /// <summary>A roster item as sent in a roster set.</summary>
    public class RosterItem : Element
    {
        public RosterItem()
        {
            TagName = "item";
            Namespace = XmppUri.ROSTER;
        }

        public Jid Jid
        {
            get { return GetAttributeJid("jid"); }
            set { SetAttribute("jid", value); }
        }

        public string Name
        {
            get { return GetAttribute("name"); }
            set { SetAttribute("name", value); }
        }

        public void AddGroup(string group)
        {
            AddChild(new Element("group", group));
        }
    }
}
