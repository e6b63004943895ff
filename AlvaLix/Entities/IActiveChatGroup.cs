/*
 * Live group chat state: current members in a ListEx and separate lists of invited and removed
 * members. It also holds the owner's Jid, how group messages are announced and a local note name.
 * FindMember returns null for anyone who is not a member.
 */
using System.Collections.Generic;
using agsXMPP;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.Entities
{
    public interface IActiveChatGroup : IChatGroup, ISingletonObject
    {
        ListEx<IChatGroupMember> Members { get; set; }

        /// <summary>
        /// 获取成员
        /// </summary>
        /// <param name="jid">成员Jid</param>
        /// <returns>Null 如果不是成员</returns>
        IChatGroupMember FindMember(Jid jid);

        List<IChatGroupMember> InvitedMembers{get;set;}

        List<IChatGroupMember> RemoveMembers { get; set; }

        Jid OwnerJid { get; set; }

        GroupMessageRemindWay MessageRemindWay { get; set; }

        string NoteName { get; set; }
    }
}
