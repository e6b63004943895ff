using AlvaLix.Entities.Impl;
using AlvaLix.Daos.Base;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Daos
{
	public class PrivateContactGroupDao : XmppDaoBase<PrivateContactGroup, PrivateContactGroupQuery, PrivateContactGroupS>
	{
        /// <summary>
        /// One default group over the shared contact cache, not put into All; PrivateContactDao
        /// refreshes its members with those of the other groups.
        /// </summary>
        internal static readonly PrivateContactGroup DefaultGroup = new PrivateContactDefaultGroup(PrivateContactDao.All);

        public PrivateContactGroup GetDefaultGroup()
        {
            return DefaultGroup;
        }

        protected override PrivateContactGroup NewInstance()
        {
            // Groups read contacts from PrivateContactDao's static cache, and contacts read groups
            // from this DAO's cache.
            return new PrivateContactGroup(PrivateContactDao.All);
        }
    }
}
