/*
 * Caches entities built from XMPP server elements in a static dictionary keyed by long id, and
 * hooks every DAO instance to the session connection's IQ events at construction. Subclasses
 * create blank entities through NewInstance and link or unlink related entities through the two
 * association hooks.
 */
using System.Collections.Generic;
using AlvaLix.Entities;
using agsXMPP.protocol.iq.Base;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Impl.Base;
using agsXMPP;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Xmpp;

namespace AlvaLix.Daos.Base
{
    public abstract partial class XmppDaoBase<E, QueryType, S> : IEntityDao<E>
        where E :  IServerEntity<S>
        where QueryType : QueryBase<S>, new()
        where S : Element, IDmo, new()
    {

        public delegate void ResponseResultHandler(QueryType query);
        /// <summary>
        /// Static in a generic class, so each closed type, such as the one PrivateContactDao uses,
        /// has its own dictionary.
        /// </summary>
        private static InstanceDic<long, E> all = new InstanceDic<long, E>();

        public static InstanceDic<long, E> All
        {
            get { return all; }
        }
        protected abstract E NewInstance();

        protected XmppSession Session
        {
            get { return XmppSession.Instance; }
        }

        protected XmppClientConnection Connection
        {
            get { return Session.XmppConnection; }
        }

        protected XmppDaoBase()
        {
            // XmppSession.Instance and its connection must exist before any DAO is built.
            Connection.OnIq +=new agsXMPP.protocol.client.IqHandler(Connection_OnIq);
        }

        private bool allLoaded;

        private void Remove(long id)
        {
            if (all.ContainsKey(id))
            {
                // Released before removal, so the subclass hook still finds the entity in All;
                // unknown ids are ignored.
                ReleaseEntityAssociation(all[id]);

                all.Remove(id);
            }
        }

        public E Create(S entityS)
        {
            return Create(entityS, all, true);
        }

        public E Create(S entityS, bool raiseEvent)
        {
            return Create(entityS, all, raiseEvent);
        }

        private void BuildEntity(E entity, S entityS)
        {
            // A null element leaves the entity unchanged and no association hook runs.
            if (entityS == null)
                return;
            entity.CopyFrom(entityS);
             
            BuildEntityAssociation(entity, entityS);
        }


        protected virtual void BuildEntityAssociation(E entity, S entityS)
        {

        }

        public void Insert(S entityS)
        {
            this.Update(0, entityS);
        }

        protected virtual void ReleaseEntityAssociation(E entity)
        {

        }

    }
}
