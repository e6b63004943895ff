/*
 * Serves contact groups through a shared static DAO: the default group is fetched directly, and
 * the full list is read from the DAO's static cache and sorted by name.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Impl;
using AlvaLix.Daos;
using AlvaLix.Services.Impl;
using System.Windows.Forms;
using System.Linq;
namespace AlvaLix.Services.Contact.Impl
{   
    /// <summary>
    /// 联系人分组管理器 windows 
    /// </summary>
    public class CompanyGroupManagerImpl : ServerEntityManagerBase<CompanyGroup>, ICompanyGroupManager
    {
        /// <summary>
        /// Static because base(dao) runs before instance fields exist; every manager instance
        /// shares this one DAO.
        /// </summary>
        private static CompanyGroupDao dao = new CompanyGroupDao();
        public CompanyGroupManagerImpl()
            : base(dao)
        {

        }
        public CompanyGroup GetDefaultGroup()
        {
            return dao.GetDefaultGroup();
        }
        
        /// <summary>
        /// 获取全部分组
        /// </summary>
        /// <returns></returns>
        public List<CompanyGroup> GetAll()
        {
            var companyGroupCaches = CompanyGroupDao.All;
            var companyGroup = from c in companyGroupCaches.Values orderby c.Name select c;
            // Copies the sorted results into a new list, separate from the cache's value
            // collection.
            return new List<CompanyGroup>(companyGroup);
        }
    }
}
