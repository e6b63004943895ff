/*
 * Query of MobileMemory items; only the voip#mobile protocol namespace is set here.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class MobileMemoryQuery : QueryBase<MobileMemory>
    {
        public MobileMemoryQuery()
        {
            Namespace = "http://x.jabber.org/protocol/voip#mobile";
        }
    }
}
