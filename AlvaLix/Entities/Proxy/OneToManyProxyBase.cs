/*
 * Caches the entities on the many side of an association and rebuilds that cache lazily from a
 * shared dictionary of all such entities. AssociationProxy holds the owner, the shared dictionary
 * and a refresh flag that starts true. Refresh only sets the flag; the next GetValues then calls
 * the subclass's ReBuildDict to refill MDict and clears the flag.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Proxy
{
    public abstract class AssociationProxy<OtherSideType>
    {
        private IServerEntityBase owner;

        private Dictionary<long, OtherSideType> otherSideAllDict;
        protected Dictionary<long, OtherSideType> OtherSideAllDict
        {
            get { return otherSideAllDict; }
            set { otherSideAllDict = value; }
        }
        private bool needRefresh;
        protected bool NeedRefresh
        {
            get { return needRefresh; }
            set { needRefresh = value; }
        }

        public AssociationProxy(IServerEntityBase owner, Dictionary<long, OtherSideType> allDict)
        {
            this.owner = owner;
            this.otherSideAllDict = allDict;
            this.needRefresh = true;
        }

        public void Refresh()
        {
            this.needRefresh = true;
        }
    }

    public abstract class OneToManyProxyBase<M> : AssociationProxy<M>, IOneToManyProxy
        where M : IServerEntityBase
        
    {
        private Dictionary<long, M> mDict = new Dictionary<long, M>();

        protected Dictionary<long, M> MDict
        {
            get { return mDict; }
        }

        protected abstract void ReBuildDict();

        public OneToManyProxyBase(IServerEntityBase owner, Dictionary<long, M> allDict)
           :base(owner,allDict)
        {
        }

        public ICollection<M> GetValues()
        {
            if (this.NeedRefresh)
            {
                this.ReBuildDict();
                this.NeedRefresh = false;
            }
            return this.MDict.Values;
        }

        public IEnumerable<T> ConvertValues<T>() where T : class
        {
            ICollection<M> tmpList = this.GetValues();
            List<T> result = new List<T>(tmpList.Count);
            foreach (M v in tmpList)
            {
                // An entity that is not of type T is added as null rather than skipped, so the
                // result has the same length as the cache.
                result.Add(v as T);
            }
            return result;
        }

        public bool Contains(long id)
        {
            // Reads MDict without rebuilding, so it reflects the last GetValues call; before the
            // first call the cache is empty.
            return MDict.ContainsKey(id);
        }

        /// <summary>
        /// Also skips the rebuild, so call GetValues first to get a current count.
        /// </summary>
        public virtual int Count
        {
            get { return MDict.Count; }
        }

        public bool Contains(M mEntity)
        {
            // A null entity throws here, because its Id is read.
            return this.Contains(mEntity.Id);
        }
    }


}
