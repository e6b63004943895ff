/*
 * Holds one side of a one-to-many link as MDict, a dictionary from ids to entities of type M.
 * ReBuildDict resolves the values of MDict from OtherSideAllDict. Add and Remove change the set of
 * keys by id, and Add inserts a default placeholder and then calls Refresh. GetValueElements turns
 * the resolved entities into XML elements.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Help;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Entities.Proxy {
    /// <summary>
    /// 表示一个一对多的代理。
    /// </summary>
    /// <typeparam name="M">继承IServerEntityBase的泛型参数类</typeparam>
    public class OneToManyProxy<M> : OneToManyProxyBase<M> where M : IServerEntityBase {
        #region 构造方法

        public OneToManyProxy(IServerEntityBase owner, Dictionary<long, M> allMDict)
            : base(owner, allMDict) {
        }

        #endregion

        #region 抽象方法实现

        /// <summary>
        /// 添加一项，新添加项对应的值会被先置为null，然后重建字典
        /// </summary>
        /// <param name="id"></param>
        public void Add(long id) {
            // An id that is already present is left alone and triggers no Refresh.
            if (!MDict.ContainsKey(id)) {
                MDict.Add(id, default(M));

                Refresh();
            }
        }

        public void Add(M mEntity) {
            Add(mEntity.Id);
        }

        /// <summary>
        /// 移除指定Id为键的数据
        /// </summary>
        /// <param name="id"></param>
        public void Remove(long id) {
            // Removing an absent id does nothing, and unlike Add, no Refresh follows.
            if (MDict.ContainsKey(id)) {
                MDict.Remove(id);
            }
        }

        public void Remove(M mEntity) {
            Remove(mEntity.Id);
        }

        public void Clear() {
            MDict.Clear();
        }

        /// <summary>
        /// 重建Dict，重建之前需将键复制出来，先将之前关联的对象设为null，然后
        /// 循环将键相同项的对象重新关联
        /// </summary>
        protected override void ReBuildDict() {
            // The keys are copied first so the loop can assign MDict entries without enumerating
            // the dictionary it is changing.
            long[] mIds = new long[MDict.Keys.Count];
            MDict.Keys.CopyTo(mIds, 0);

            foreach (long mId in mIds) {
                // An id with no counterpart goes back to default(M), so no stale entity stays
                // linked.
                if (OtherSideAllDict.ContainsKey(mId)) {
                    MDict[mId] = OtherSideAllDict[mId];
                } else {
                    MDict[mId] = default(M);
                }
            }
        }

        /// <summary>
        /// 获取当前代理里的所有元素
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Element> GetValueElements() {
            ICollection<M> subEntities = GetValues();
            // The array is sized for every value, null values are skipped, and Array.Resize trims
            // it to the filled length. For example, 5 values with 2 null give 3 elements.
            Element[] elements = new Element[subEntities.Count];
            int i = 0;
            foreach (M subEntity in subEntities) {
                if (subEntity != null) {
                    elements[i++] = subEntity.Element;
                }
            }
            System.Array.Resize(ref elements, i);
            return elements;
        }

        #endregion
    }
}
