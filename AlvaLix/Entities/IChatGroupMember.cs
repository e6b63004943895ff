/*
 * Chatter wrapper for a person inside a group, adding the member's group affiliation as Role and a
 * group nickname.
 */
using agsXMPP.protocol.x.muc;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Entities
{
    public interface IChatGroupMember : IChatterWrapper
    {
        /// <summary>
        /// 成员在群组中角色
        /// </summary>
        Affiliation Role { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        string Nickname { get; set; }

    }
}
