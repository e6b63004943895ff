using System.Collections.Generic;
using System.Linq;
using AlvaLix.Entities.Impl;
using AlvaLix.Daos;
using AlvaLix.Services.Impl;

namespace AlvaLix.Services.Contact.Impl
{
    /// <summary>
    /// Public contact groups, read from the server through the shared DAO cache.
    /// </summary>
    public class PublicContactGroupManagerImpl : ServerEntityManagerBase<PublicContactGroup>, IPublicContactGroupManager
    {
        private static PublicContactGroupDao dao = new PublicContactGroupDao();
        public PublicContactGroupManagerImpl()
            : base(dao)
        {
        }

        public PublicContactGroup GetDefaultGroup()
        {
            return dao.GetDefaultGroup();
        }

        public List<PublicContactGroup> GetAll()
        {
            return new List<PublicContactGroup>(from c in PublicContactGroupDao.All.Values orderby c.Name select c);
        }
    }
}
