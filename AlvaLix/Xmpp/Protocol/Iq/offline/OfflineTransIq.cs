/*
 * IQ whose query is an OfflineQuery. The typed constructor sets the IQ type; the other leaves it
 * to IqBase.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.offline
{
    public class OfflineTransIq : IqBase<OfflineQuery>
    {
        public OfflineTransIq()
        { }

        public OfflineTransIq(IqType type)
            : base(type)
        { }
    }
}
