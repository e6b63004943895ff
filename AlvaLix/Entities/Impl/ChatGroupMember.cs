/*
 * Group member wrapping a chatter, with a settable affiliation and nickname.
 */
using agsXMPP.protocol.x.muc;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 群成员
    /// </summary>
    public class ChatGroupMember : ChatterWrapper, IChatGroupMember
    {
        public ChatGroupMember(IChatter chatter)
            : base(chatter)
        {
        }

        public Affiliation Role { get; set; }

        public string Nickname { get; set; }
    }
}
