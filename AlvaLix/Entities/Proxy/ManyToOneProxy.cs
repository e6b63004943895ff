/*
 * Stores only the other side's Id and resolves the entity on every read from the dictionary handed
 * to the base, so the link follows whatever that dictionary holds.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Proxy
{
    /// <summary>
    /// 多对一关联：保存对方的Id，按Id取对方实体
    /// </summary>
    public class ManyToOneProxy<T> : AssociationProxy<T>
    {
        public ManyToOneProxy(IServerEntityBase owner, Dictionary<long, T> allDict)
            : base(owner, allDict)
        {
        }

        public long Id { get; set; }

        public T Entity
        {
            get
            {
                T entity;
                // An Id missing from the dictionary yields default(T), null for reference types.
                OtherSideAllDict.TryGetValue(Id, out entity);
                return entity;
            }
        }
    }
}
