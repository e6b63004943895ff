/*
 * Manages private contact groups through one static PrivateContactGroupDao that every instance
 * shares and hands to ServerEntityManagerBase, so the inherited Remove and FindAll work on the
 * same store as the methods here. Create and Save each wrap a group name in a new
 * PrivateContactGroupS and pass it to the DAO. GetAll reads the static PrivateContactGroupDao.All
 * collection rather than going through the instance.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;

using agsXMPP.protocol.Base;
using agsXMPP.protocol.x.data;
using agsXMPP.Xml.Dom;

using AlvaLix.Services.Impl;
using AlvaLix.Daos;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Entities.Impl.Base;

#endregion

namespace AlvaLix.Services.Contact.Impl
{
    public class PrivateContactGroupManagerImpl : ServerEntityManagerBase<PrivateContactGroup>, IPrivateContactGroupManager, IServerEntityManager<PrivateContactGroup>
    {
        /// <summary>
        /// Static, so every manager instance and the base class share one DAO.
        /// </summary>
        private static PrivateContactGroupDao dao = new PrivateContactGroupDao();
        public PrivateContactGroupManagerImpl()
            : base(dao)
        {
        }
        #region IPrivateContactGroupManager 成员
        public void Create(string groupName)
        {
            // Only Name is set on the new group object before it is inserted.
            PrivateContactGroupS s = new PrivateContactGroupS();
            s.Name = groupName;
            dao.Insert(s);
        }

        public void Save(long id,string groupName)
        {
            PrivateContactGroupS s = new PrivateContactGroupS();
            s.Name = groupName;

            // The update object carries only the name, keyed by the given id.
            dao.Update(id, s);
        }

        #endregion

        /// <summary>
        /// 获取默认组
        /// </summary>
        /// <returns></returns>
        public PrivateContactGroup GetDefaultGroup()
        {
            return dao.GetDefaultGroup();
        }

        #region IPrivateContactGroupManager 成员


        public List<PrivateContactGroup> GetAll()
        {
            // Copies the groups into a new list sorted by Name, so callers can change the list
            // without touching All.
            return 
                new List<PrivateContactGroup>(
                    from c in PrivateContactGroupDao.All.Values
                    orderby c.Name
                    select c
                );
        }

        #endregion
    }
}
