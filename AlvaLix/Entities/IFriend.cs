/*
 * Roster friend view of a chatter: a remark name, its group by object and by name, and the raw
 * FriendS item, which CopyFrom loads. It also has a read-only Visible flag and the roster
 * subscription type.
 */
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.Base;

namespace AlvaLix.Entities
{
    /// <summary>
    /// 好友
    /// </summary>
    public interface IFriend : IChatterWrapper
    {
        string RemarkName { get; set; }
        IFriendGroup Group { get; set; }
        string GroupName { get; set; }
        FriendS FriendS { get; set; }
        bool Visible { get; }
        void CopyFrom(FriendS obj);
        SubscriptionType Subscription { get; set; }
    }
}
