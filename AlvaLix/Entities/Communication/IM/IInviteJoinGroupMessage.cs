/*
 * Request message inviting the user into a group, carrying the group's Jid and the Jid of the
 * inviting user.
 */
using agsXMPP;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities.Communication.IM
{
    public interface IInviteJoinGroupMessage : IRequestMessage
    {
        Jid GroupJid { get; set; }

        Jid Invitor { get; set; }
    }
}
