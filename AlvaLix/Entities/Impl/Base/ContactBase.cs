/*
 * Ties a contact entity to the server XML object it was last loaded from, and tracks the contact's
 * group memberships through a proxy over a shared id-to-group dictionary. CopyFrom stores the XML
 * object, lets the Contact base copy the common fields, then calls the subclass hook DoCopyFrom
 * for type-specific fields such as group ids.
 */
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Proxy;
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Entities.Impl.Base
{
    public abstract class ContactBase<T, G, S> : Contact<T>, IServerEntity<S>
        where G : IServerEntityBase
        where S : ContactBaseS
    {
        /// <summary>
        /// Created once per contact and given the same dictionary for every contact of a type, so
        /// group ids added here resolve against one shared set of groups.
        /// </summary>
        private OneToManyProxy<G> groupsProxy;

        public ContactBase(Dictionary<long, G> allGroupsDict)
        {
            this.groupsProxy = new OneToManyProxy<G>(this, allGroupsDict);
        }

        #region 属性

        public OneToManyProxy<G> GroupsProxy
        {
            get { return this.groupsProxy; }
        }

        private S xmlObj;
        public S XmlObj
        {
            get
            {
                return this.xmlObj;
            }
        }

        public Element Element
        {
            get { return this.xmlObj; }
        }

        /// <summary>
        /// The XML object is stored before either copy step runs, so XmlObj and Element already
        /// return the new object inside DoCopyFrom.
        /// </summary>
        public void CopyFrom(S xmlObj)
        {
            this.xmlObj = xmlObj;
            base.CopyFrom(xmlObj);
            this.DoCopyFrom(xmlObj);
        }
        protected abstract void DoCopyFrom(S xmlObj);

        #endregion

        #region U_IRow 成员

        public string FormId
        {
            get { return Id.ToString(); }
        }

        #endregion

    }
}
