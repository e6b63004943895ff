/*
 * Base class for managers of locally stored entities. It creates one DAO per closed generic type
 * and exposes it to subclasses through Dao. GetContactPool picks a contact-list pool for a contact
 * object by its runtime interface: a chatter is first unwrapped to its colleague or friend form.
 */
using System.Collections.Generic;
using System.Linq;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;

using AlvaLix.Daos.Base;
using AlvaLix.Entities.Contact.Impl;
using AlvaLix.Daos;
using AlvaLix.Entities.Contact;

namespace AlvaLix.Services.Impl
{
    public abstract class LocalEntityManagerBase<E, DAO> : ManagerBase
        where DAO : ILocalEntityDao<E>, new()
    {
        /// <summary>
        /// A static field in a generic class is separate for each combination of E and DAO, so each
        /// manager type gets its own DAO. The new() constraint allows it to be created here.
        /// </summary>
        private static DAO dao = new DAO();
        public DAO Dao
        {
            get { return dao; }
        }

        public void Remove(long id)
        {
            dao.Delete(id);
        }

        public ICollection<E> FindAll()
        {
            return dao.FindAll();
        }

        #region 获取联系人列表缓存

        protected IContactObjectPool GetContactPool(IContactObject contactObject)
        {
            IContactObjectPool pool = null;
            // A chatter is replaced by its IColleague wrapper if it has one, otherwise by its
            // IFriend wrapper. If it has neither, contactObject becomes null and no pool is
            // chosen.
            if (contactObject is IChatter)
            {
                IChatter chatter = contactObject as IChatter;
                //先假设chatter为企业用户
                contactObject = chatter.GetWrapper<IColleague>();
                //不是企业用户，就设置为一般用户
                if (contactObject == null)
                    contactObject = chatter.GetWrapper<IFriend>();
            }
            // The interfaces are tested in order and the first match wins. An object of none of
            // these types leaves pool null, so callers must handle null.
            if (contactObject is IColleague)
            {
                pool = new ColleaguePool(Colleague.All);
            }
            else if (contactObject is IFriend)
            {
                pool = new FriendPool(Friend.All);
            }
            else if (contactObject is IPrivateContact)
            {
                pool = new PrivateContactPool(PrivateContactDao.All);
            }
            else if (contactObject is IPublicContact)
            {
                pool = new PublicContactPool(PublicContactDao.All);
            }

            return pool;
        }

        #endregion
    }
}
