/*
 * Query of SipAccount items; only the jabber:x:iq:sip namespace is set here.
 */
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class SipAccountQuery : QueryBase<SipAccount>
    {
        public SipAccountQuery()
        {
            Namespace = "jabber:x:iq:sip";
        }
    }
}
