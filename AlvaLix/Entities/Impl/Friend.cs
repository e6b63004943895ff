/*
 * Wraps a chatter as a roster contact and keeps each instance made by CreatInstance in a static
 * registry keyed by bare jid. CreatInstance links friend and group both ways: it sets Group and
 * GroupName on the friend and adds the friend to the group's Friends list before registering it.
 * Visible follows Subscription, which CopyFrom refreshes from a FriendS record.
 */
using agsXMPP.protocol.iq.roster;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 好友（花名册中的联系人），按bare jid登记在All中
    /// </summary>
    public class Friend : ChatterWrapper, IFriend
    {
        private static InstanceDic<string, IFriend> all = new InstanceDic<string, IFriend>();

        public static InstanceDic<string, IFriend> All
        {
            get { return all; }
        }

        /// <summary>
        /// 好友列表是否已加载完成
        /// </summary>
        public static bool AllInited { get; set; }

        public static IFriend CreatInstance(IChatter chatter, IFriendGroup group, FriendS friendS)
        {
            Friend friend = new Friend(chatter);
            friend.Group = group;
            // GroupName is copied once here, so renaming the group later does not change it on
            // existing friends.
            friend.GroupName = group.Name;
            friend.FriendS = friendS;
            group.Friends.Add(friend);
            // Keying by bare jid lets every resource of one contact map to the same friend.
            all.Add(chatter.Jid.Bare, friend);
            return friend;
        }

        public Friend(IChatter chatter)
            : base(chatter)
        {
        }

        public void CopyFrom(FriendS obj)
        {
            FriendS = obj;
            Subscription = obj.Subscription;
        }

        public string RemarkName { get; set; }

        public IFriendGroup Group { get; set; }

        public string GroupName { get; set; }

        public FriendS FriendS { get; set; }

        public SubscriptionType Subscription { get; set; }

        /// <summary>
        /// 已建立订阅关系的好友才显示
        /// </summary>
        public bool Visible
        {
            // Only none and remove hide the friend; any other subscription value shows it.
            get { return Subscription != SubscriptionType.none && Subscription != SubscriptionType.remove; }
        }
    }
}
