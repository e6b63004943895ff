// Stands in for the agsXMPP library part protocol.x.Delay (jabber:x:delay and urn:xmpp:delay stamps), written from this project's callers.
using System;
using agsXMPP.Xml.Dom;

namespace agsXMPP.protocol.x
{
    public class Delay : Element
    {
        public Delay()
        {
            TagName = "x";
            Namespace = XmppUri.X_DELAY;
        }

        /// <summary>When the message was first sent, in local time.</summary>
        public DateTime Stamp { get { return Util.Time.Date(GetAttribute("stamp")); } }
    }
}
