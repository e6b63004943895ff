// Stands in for the agsXMPP library part protocol.client.Presence, written from this project's callers.
using agsXMPP.protocol.Base;
using agsXMPP.protocol.x.muc;

namespace agsXMPP.protocol.client
{
    /// <summary>available is written as no type attribute.</summary>
    public enum PresenceType
    {
        available,
        subscribe,
        subscribed,
        unsubscribe,
        unsubscribed,
        unavailable,
        probe,
        error
    }

    /// <summary>NONE is written as no &lt;show&gt;.</summary>
    public enum ShowType
    {
        NONE,
        away,
        chat,
        dnd,
        xa
    }

    public delegate void PresenceHandler(object sender, Presence pres);

    public class Presence : Stanza
    {
        public Presence()
        {
            TagName = "presence";
            Namespace = XmppUri.CLIENT;
        }

        public PresenceType Type
        {
            get { return GetAttributeEnum("type", PresenceType.available); }
            set { SetAttribute("type", value == PresenceType.available ? null : value.ToString()); }
        }

        public ShowType Show
        {
            get { return (ShowType)(Xml.Dom.Element.ParseEnum(typeof(ShowType), GetTag("show")) ?? ShowType.NONE); }
            set { SetTag("show", value == ShowType.NONE ? null : value.ToString()); }
        }

        public string Status
        {
            get { return GetTag("status"); }
            set { SetTag("status", value); }
        }

        public User MucUser
        {
            get { return SelectSingleElement<User>(); }
        }
    }
}
