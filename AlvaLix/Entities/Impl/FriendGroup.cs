/*
 * Models a friend group that holds its members in Friends, with a static dictionary keyed by group
 * name that ExistsFriendGroup queries; the constructor does not register the group.
 */
using System.Collections.Generic;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 好友分组，按名称登记在All中
    /// </summary>
    public class FriendGroup : IFriendGroup
    {
        private static Dictionary<string, IFriendGroup> all = new Dictionary<string, IFriendGroup>();

        public static Dictionary<string, IFriendGroup> All
        {
            get { return all; }
        }

        public static bool ExistsFriendGroup(string name)
        {
            // ContainsKey throws on a null name.
            return all.ContainsKey(name);
        }

        public FriendGroup()
        {
            Friends = new List<IFriend>();
        }

        public long Id { get; set; }

        public string Name { get; set; }

        public IList<IFriend> Friends { get; set; }

        /// <summary>
        /// Always false here; subclasses can override it to mark a group as fixed.
        /// </summary>
        public virtual bool IsFixed
        {
            get { return false; }
        }
    }
}
