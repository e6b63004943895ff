/*
 * Query payload of contact items; it sets a namespace literal rather than a Uri constant.
 */
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class ContactQuery : QueryBase<ContactS>
    {
        public ContactQuery()
        {
            Namespace = "jabber:x:iq:contact";
        }
    }
}
