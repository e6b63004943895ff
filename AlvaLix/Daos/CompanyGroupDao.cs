/*
 * Supplies company groups to the XMPP-backed base class, building each over the shared
 * CompanyDao.All collection, and also builds a separate default group.
 */
using AlvaLix.Daos.Base;
using AlvaLix.Daos;
using AlvaLix.Entities.Impl;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Daos.Help;
using AlvaLix.Entities.Help;

namespace AlvaLix.Daos
{
    public class CompanyGroupDao : XmppDaoBase<CompanyGroup, CompanyGroupQuery, CompanyGroupS>
    {
        public CompanyGroup GetDefaultGroup()
        {
            // A new default group is built on every call; nothing here caches or registers it.
            CompanyGroup group = new CompanyDefaultGroup(CompanyDao.All);
            return group;
        }

        protected override CompanyGroup NewInstance()
        {
            return new CompanyGroup(CompanyDao.All);
        }
    }
}
