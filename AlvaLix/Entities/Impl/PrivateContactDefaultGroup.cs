/*
 * Default group for private contacts: a contact belongs to it exactly when its GroupsProxy count
 * is zero, that is, it has no group entries.
 */
using AlvaLix.Common;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.Entities.Impl {
    /// <summary>
    /// 个人联系人默认分组
    /// </summary>
    public class PrivateContactDefaultGroup :PrivateContactGroup {

        public PrivateContactDefaultGroup(InstanceDic<long, PrivateContact> allItemsDict)
            : base(allItemsDict) {

        }

        protected override bool ContainObject(PrivateContact value)
        {
            return value.GroupsProxy.Count == 0;
        }

    }
}
