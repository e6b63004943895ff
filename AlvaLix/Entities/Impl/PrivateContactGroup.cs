/*
 * Represents a personal contact group whose membership is decided from the contact side: a contact
 * belongs to it when that contact's group proxy holds this group's id. CheckAssociation answers
 * this through the overridable ContainObject.
 */
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Proxy;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Entities.Impl
{
    public class PrivateContactGroup : ContactGroupBase<PrivateContact, PrivateContactGroupS>, IPrivateContactGroup
    {
        public PrivateContactGroup(Impl.Base.InstanceDic<long, PrivateContact> allContactsDict)
            : base(allContactsDict)
        { }


        protected override bool CheckAssociation(PrivateContact value)
        {
            return ContainObject(value);
        }

        protected virtual bool ContainObject(PrivateContact value)
        {
            return value.GroupsProxy.Contains(this.Id);
        }
    }
}
