/*
 * Declares friend management: loading friends, finding or creating groups by name, sending or
 * approving subscription requests, and searching.
 */
namespace AlvaLix.Services
{
    using agsXMPP;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Help;
    using System.Collections.Generic;

    public interface IFriendManager
    {
        void RequestFriends();
        IFriendGroup GetGroup(string groupName);
        IFriendGroup NewGroup(string groupName);
        /// <summary>
        /// Approves the request and adds the friend in one call; ApproveSubReq only approves.
        /// </summary>
        void ApproveSubReqAndAddFriend(Jid jid, string nickName, string groupName, string msg);
        void ApproveSubReq(Jid jid);
        void RequestAddAsFriend(Jid jid, string nickName, string groupName, string msg);
        List<SearchResultObject> FindByCondition(string searchInfo);
        IFriend Find(string bare);
    }
}
