/*
 * The shared-contact counterpart of the personal group. It takes its permission weight from
 * PublicContactGroupBase and treats a contact as associated when the contact's group proxy
 * contains this group's id.
 */
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Proxy;
using AlvaLix.Entities.Security;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Entities.Impl;

namespace AlvaLix.Entities.Impl
{
    public class PublicContactGroup : PublicContactGroupBase<PublicContact, PublicContactGroupS>, IPublicContactGroup
    {

        public PublicContactGroup(InstanceDic<long,PublicContact> allContactsDict)
            : base(allContactsDict)
        { }


        protected override bool CheckAssociation(PublicContact value)
        {
            return ContainObject(value);
        }

        protected virtual bool ContainObject(PublicContact value)
        {
            return value.GroupsProxy.Contains(this.Id);
        }

    }
}
