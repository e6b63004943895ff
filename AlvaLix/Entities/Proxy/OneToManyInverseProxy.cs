/*
 * Builds the many side of a one-to-many link by filtering the full entity dictionary with a
 * predicate supplied by the caller, instead of storing ids.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Proxy
{
    /// <summary>
    /// 一对多的反向关联：多的一方记录关联，由判定函数从全部实体中选出
    /// </summary>
    public class OneToManyInverseProxy<M> : OneToManyProxyBase<M> where M : IServerEntityBase
    {
        public delegate bool CheckAssociation(M value);

        private CheckAssociation check;

        public OneToManyInverseProxy(IServerEntityBase owner, Dictionary<long, M> allMDict, CheckAssociation check)
            : base(owner, allMDict)
        {
            this.check = check;
        }

        protected override void ReBuildDict()
        {
            // Clearing first drops entities that no longer pass the check before the dictionary is
            // refilled.
            MDict.Clear();
            foreach (KeyValuePair<long, M> pair in OtherSideAllDict)
            {
                // The predicate runs once per entity on every rebuild.
                if (check(pair.Value))
                {
                    MDict.Add(pair.Key, pair.Value);
                }
            }
        }

        public override int Count
        {
            // Count goes through GetValues rather than reading MDict directly.
            get { return GetValues().Count; }
        }
    }
}
