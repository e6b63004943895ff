using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.iq.chatter;
using AlvaLix.Xmpp;

namespace agsXMPP.protocol.x.muc.iq.user
{
    /// <summary>
    /// A work-group member: &lt;item jid=".."/&gt; with chatter attributes in the room member-list namespace.
    /// </summary>
    public class GroupMemberS : ChatterS
    {
        public GroupMemberS()
        {
            Namespace = Uri.X_MUC_MEMBER;
        }

        public GroupMemberS(Jid jid) : this()
        {
            Jid = jid;
        }
    }

    public class GroupMemberQuery : QueryBase<GroupMemberS>
    {
        public GroupMemberQuery()
        {
            Namespace = Uri.X_MUC_MEMBER;
        }
    }
}
