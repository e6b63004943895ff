/*
 * IQ stanza whose query is a MobileMemoryQuery; it adds no members.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class MobileMemoryIq : IqBase<MobileMemoryQuery>
    {
    }
}
