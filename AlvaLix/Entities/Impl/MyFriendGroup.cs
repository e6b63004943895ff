/*
 * Defines the default friend group: Id 0, its name taken from DefaultSetting, and IsFixed always
 * true. Instance builds one shared copy on first read.
 */
using AlvaLix.Setting;

namespace AlvaLix.Entities.Impl {
    /// <summary>
    /// 我的好友分组
    /// </summary>
    public class MyFriendGroup : FriendGroup {
        private static MyFriendGroup instance;

        public MyFriendGroup() {
            Id = 0;
            Name = DefaultSetting.MY_FRIEND_GROUP_NAME;
        }

        public static MyFriendGroup Instance {
            get {
                // The first read creates the group, and later reads return that same object.
                if (instance == null) {
                    instance = new MyFriendGroup();
                }
                return instance;
            }
        }

        /// <summary>
        /// 我的好友固定不可以更改
        /// </summary>
        public override bool IsFixed {
            get {
                return true;
            }
        }
    }
}
