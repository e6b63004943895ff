using AlvaLix.Entities.Impl;
using AlvaLix.Daos.Base;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Daos
{
	public class PrivateContactGroupDao : XmppDaoBase<PrivateContactGroup, PrivateContactGroupQuery, PrivateContactGroupS>
	{
        public PrivateContactGroup GetDefaultGroup()
        {
            // A new default group is built on every call over the shared contact cache, and it is
            // not put into All.
            PrivateContactGroup group = new PrivateContactDefaultGroup(PrivateContactDao.All);
            return group;
        }

        protected override PrivateContactGroup NewInstance()
        {
            // Groups read contacts from PrivateContactDao's static cache, and contacts read groups
            // from this DAO's cache.
            return new PrivateContactGroup(PrivateContactDao.All);
        }
    }
}
