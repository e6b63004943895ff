using System.Collections.Generic;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.Base;
using AlvaLix.Entities.Impl.Base;

namespace AlvaLix.Daos.Base
{
    /// <summary>
    /// The server keeps the store: a get returns every item, a set adds (unknown id), replaces
    /// (known id) or deletes (subscription="remove") items and answers with them; the same answer
    /// is pushed to the owner's other sessions as an iq set.
    /// </summary>
    public abstract partial class XmppDaoBase<E, QueryType, S>
    {
        private const string REMOVE = "remove";

        public ICollection<E> FindAll()
        {
            if (!allLoaded)
            {
                Apply(Session.SendIq(new IqBase<QueryType>(IqType.get)).Query as QueryType, false);
                allLoaded = true;
            }
            return all.Values;
        }

        public void Update(long id, S entityS)
        {
            entityS.Id = id;
            Apply(Send(entityS), true);
        }

        public void Delete(long id)
        {
            S entityS = new S();
            entityS.Id = id;
            entityS.SetAttribute("subscription", REMOVE);
            Apply(Send(entityS), true);
        }

        private QueryType Send(S entityS)
        {
            IqBase<QueryType> iq = new IqBase<QueryType>(IqType.set);
            iq.Query.AddItem(entityS);
            return Session.SendIq(iq).Query as QueryType;
        }

        public E Create(S entityS, InstanceDic<long, E> dict, bool raiseEvent)
        {
            E entity;
            if (dict.TryGetValue(entityS.Id, out entity))
            {
                BuildEntity(entity, entityS);
                if (raiseEvent)
                    dict.ResetItem(entityS.Id, entity);
            }
            else
            {
                entity = NewInstance();
                BuildEntity(entity, entityS);
                dict.Add(entityS.Id, entity, raiseEvent);
            }
            return entity;
        }

        private void Apply(QueryType query, bool raiseEvent)
        {
            if (query == null)
                return;
            foreach (S item in query.GetItemList())
            {
                if (item.GetAttribute("subscription") == REMOVE)
                    Remove(item.Id);
                else
                    Create(item, all, raiseEvent);
            }
        }

        /// <summary>
        /// Changes pushed by the server; listeners hear of them once everything is loaded.
        /// </summary>
        private void Connection_OnIq(object sender, IQ iq)
        {
            if (iq.Type == IqType.set)
                Apply(iq.Query as QueryType, allLoaded);
        }
    }
}
