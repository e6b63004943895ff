/*
 * IQ stanza whose query is a MeetingQuery; it adds no members.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Video
{
    public class MeetingIq:IqBase<MeetingQuery>{}
}
