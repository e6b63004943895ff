using AlvaLix.Entities.Impl;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Daos.Help;
using AlvaLix.Entities;
using AlvaLix.Daos.Base;

namespace AlvaLix.Daos
{
    /// <summary>
    /// Public contacts loaded over XMPP, each linked to the shared group and company collections.
    /// </summary>
    public class PublicContactDao : XmppDaoBase<PublicContact, PublicContactQuery, PublicContactS>
    {
        protected override PublicContact NewInstance()
        {
            return new PublicContact(PublicContactGroupDao.All, CompanyDao.All);
        }

        /// <summary>
        /// A new or changed contact makes every group and company read its members again.
        /// </summary>
        protected override void BuildEntityAssociation(PublicContact entity, PublicContactS entityS)
        {
            foreach (PublicContactGroup group in PublicContactGroupDao.All.Values)
            {
                group.ItemsProxy.Refresh();
            }
            foreach (Company company in CompanyDao.All.Values)
            {
                company.ContactsProxy.Refresh();
            }
        }

        protected override void ReleaseEntityAssociation(PublicContact entity)
        {
            base.ReleaseEntityAssociation(entity);
            // After unlinking, each group this contact belonged to and each company refreshes its list
            // so it no longer shows the contact.
            foreach (PublicContactGroup group in entity.GroupsProxy.GetValues())
            {
                group.ItemsProxy.Refresh();
            }
            foreach (Company company in CompanyDao.All.Values)
            {
                company.ContactsProxy.Refresh();
            }
        }
    }
}
