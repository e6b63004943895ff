/*
 * IQ stanza whose query is a SystemMsgQuery; it adds no members.
 */
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class SystemMsgIq : IqBase<SystemMsgQuery>
    {
    }
}
