/*
 * IQ stanza whose query is a SipAccountQuery; it adds no members.
 */
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class SipAccountIq : IqBase<SipAccountQuery>
    {
    }
}
