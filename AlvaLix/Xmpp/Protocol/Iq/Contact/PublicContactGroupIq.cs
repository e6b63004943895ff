/*
 * IQ stanza whose query is a PublicContactGroupQuery; it adds no members.
 */
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class PublicContactGroupIq:IqBase<PublicContactGroupQuery>{}
}
