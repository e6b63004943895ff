/*
 * Query of MeetingS items; only the jabber:x:iq:meeting namespace is set here.
 */
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Video
{
    public class MeetingQuery:QueryBase<MeetingS>
    {
        public MeetingQuery()
        {
            Namespace = "jabber:x:iq:meeting";
        }
    }
}
