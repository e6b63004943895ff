/*
 * Groups decide membership from each object's GroupsProxy. CompanyGroup requires its own Id in the
 * list, while the default groups accept objects whose list is empty. CheckAssociation calls the
 * virtual ContainObject, so subclasses change only that test.
 */
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 公司组
    /// </summary>
    public class CompanyGroup : PublicContactGroupBase<Company, CompanyGroupS>, ICompanyGroup
    {
        public CompanyGroup(InstanceDic<long, Company> allCompanysDict)
            : base(allCompanysDict)
        { }

        protected override bool CheckAssociation(Company value)
        {
            return ContainObject(value);
        }

        protected virtual bool ContainObject(Company value)
        {
            // Example: a company with GroupsProxy {5, 7} belongs to the group with Id 7 but not
            // the one with Id 3.
            return value.GroupsProxy.Contains(this.Id);
        }
    }

    /// <summary>
    /// 不属于任何组的公司
    /// </summary>
    public class CompanyDefaultGroup : CompanyGroup
    {
        public CompanyDefaultGroup(InstanceDic<long, Company> allCompanysDict)
            : base(allCompanysDict)
        { }

        protected override bool ContainObject(Company value)
        {
            // Membership here ignores this group's Id entirely.
            return value.GroupsProxy.Count == 0;
        }
    }

    /// <summary>
    /// 不属于任何组的公共联系人
    /// </summary>
    public class PublicContactDefaultGroup : PublicContactGroup
    {
        public PublicContactDefaultGroup(InstanceDic<long, PublicContact> allContactsDict)
            : base(allContactsDict)
        { }

        /// <summary>
        /// Replaces PublicContactGroup's test in the same way for public contacts.
        /// </summary>
        protected override bool ContainObject(PublicContact value)
        {
            return value.GroupsProxy.Count == 0;
        }
    }
}
