/*
 * Keeps private contacts in the shared XMPP entity cache and, whenever one is built or released,
 * has the affected groups reload their members.
 */
using AlvaLix.Entities.Impl;
using AlvaLix.Daos.Base;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Daos
{
	public class PrivateContactDao : XmppDaoBase<PrivateContact, PrivateContactQuery, PrivateContactS>
	{
        protected override PrivateContact NewInstance()
        {
           // Each contact is built over the shared group cache.
           return new PrivateContact(PrivateContactGroupDao.All);

        }

        /// <summary>
        /// A new or changed contact makes every group read its members again.
        /// </summary>
        protected override void BuildEntityAssociation(PrivateContact entity, PrivateContactS entityS)
        {
            foreach (PrivateContactGroup group in PrivateContactGroupDao.All.Values)
            {
                group.ItemsProxy.Refresh();
            }
            PrivateContactGroupDao.DefaultGroup.ItemsProxy.Refresh();
        }

        protected override void ReleaseEntityAssociation(PrivateContact entity)
        {
            base.ReleaseEntityAssociation(entity);

            // Only the groups this contact belongs to are refreshed here; the base removes the
            // contact from All after this hook returns.
            foreach (PrivateContactGroup group in entity.GroupsProxy.GetValues())
            {
                group.ItemsProxy.Refresh();
            }

        }
    }
}
