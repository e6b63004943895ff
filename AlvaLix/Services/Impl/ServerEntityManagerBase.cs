using System;
using System.Collections.Generic;
using System.Linq;

using AlvaLix.Daos.Base;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Help;
using AlvaLix.Services.Log;

namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// Manager class on downloaded from server.
    /// </summary>
    /// <typeparam name="E">Entity，the entity class that this type referred must relation to the contact.</typeparam>
    public abstract class ServerEntityManagerBase<E>:ManagerBase
    {
        private IEntityDao<E> dao;
        public ServerEntityManagerBase(IEntityDao<E> dao)
        {
            this.dao = dao;
        }

        /// <summary>
        /// local remove relation to xmpp server callback
        /// </summary>
        /// <param name="id"></param>
        public virtual void Remove(long id)
        {
            // Deletes only the local stored entity; subclasses extend this to clean up related
            // links.
            dao.Delete(id);
        }

        /// <summary>
        /// 获取所有列表信息
        /// </summary>
        /// <returns></returns>
        public ICollection<E> FindAll() 
        {
            return dao.FindAll();
        }

        /// <summary>
        /// SingleOrDefault throws if two frequent-contact entries share this id and type; none
        /// gives null. The id is compared as its decimal string.
        /// </summary>
        protected FrequentContact GetFrequentContact(long id, Entities.Help.ContactType contactType)
        {
            return LogManagerFacade.FrequentContactManager.FrequentContactList
            .Where(fc => fc.Key == id.ToString() && fc.Type == contactType).SingleOrDefault();
        }
    }
}
