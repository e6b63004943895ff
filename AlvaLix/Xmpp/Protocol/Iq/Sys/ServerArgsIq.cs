/*
 * IQ stanza whose query is a ServerArgsQuery; it adds no members.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class ServerArgsIq : IqBase<ServerArgsQuery>
    {
    }
}
