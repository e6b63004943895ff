/*
 * Base for a server-side contact group. It holds an id, name and description, keeps the XML
 * element it was last copied from, and exposes an inverse one-to-many proxy over a shared
 * dictionary of items. Subclasses decide which items belong to the group through CheckAssociation,
 * which the proxy receives as a callback, and they extend copying through DoCopyFrom.
 */
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Proxy;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Entities.Impl.Base
{
    public abstract partial class ContactGroupBase<I, S> : IContactGroupBase, ISingletonObject, IServerEntity<S>
        where I : IServerEntityBase
        where S : ContactGroupBaseS
    {
        private OneToManyInverseProxy<I> itemsProxy;

        public ContactGroupBase(InstanceDic<long, I> allItemsDict)
        {
            // CheckAssociation is passed as a delegate, so the proxy filters items with the
            // subclass's rule.
            this.itemsProxy = new OneToManyInverseProxy<I>(this, allItemsDict, this.CheckAssociation);
        }

        protected abstract bool CheckAssociation(I value);

        public OneToManyInverseProxy<I> ItemsProxy
        {
            get { return this.itemsProxy; }
        }


        private S xmlObj;
        public void CopyFrom(S xmlObj)
        {
            // The element is stored before CopyForm and DoCopyFrom run, so overrides can already
            // read XmlObj.
            this.xmlObj = xmlObj;
            this.CopyForm(xmlObj);
            this.DoCopyFrom(xmlObj);
        }

        protected virtual void DoCopyFrom(S xmlObj)
        {
        }

        public S XmlObj
        {
            get { return xmlObj; }
        }

        public Element Element
        {
            get { return xmlObj; }
        }

        public long Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string FormId
        {
            // Derived on every read; an Id of 42 gives "42".
            get { return Id.ToString(); }
        }
    }
}
