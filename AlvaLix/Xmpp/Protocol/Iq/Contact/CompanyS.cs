/*
 * Models a company entry as an item element in the jabber:x:iq:company namespace. Every value is
 * kept as an XML attribute or child element, so the object is also its own wire form. It meets the
 * restriction contract through a restriction attribute and its company-group children, and the
 * IDmo contract by forwarding Id.
 */
using System.Collections.Generic;
using agsXMPP;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.iq.roster;
using agsXMPP.Xml.Dom;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class CompanyS : ContactObjectS,IRestrict,agsXMPP.protocol.iq.Base.IDmo
    {
        const string TAG_NAME="shortname";
        const string TAG_WEBSITE = "website";

        public CompanyS()
        {
            TagName = "item";
            Namespace = "jabber:x:iq:company";
        }

        /// <summary>
        /// Stored under the lowercase attribute name shortname, which TAG_NAME holds.
        /// </summary>
        public string ShortName 
        {
            get
            {
                return GetAttribute(TAG_NAME);
            }
            set
            {
                SetAttribute(TAG_NAME, value);
            }
        }

        public string Website
        {
            get
            {
                return GetAttribute(TAG_WEBSITE);
            }
            set
            {
                SetAttribute(TAG_WEBSITE, value);
            }
        }

        public Restriction Restriction 
        {
            get
            {
                // An element without a restriction attribute reads as Restriction.Inherit.
                return GetAttributeEnum<Restriction>("restriction", Restriction.Inherit);
            }
            set
            {
                SetAttribute<Restriction>("restriction",value);
            }
        }

        public List<CompanyGroupS> GroupList 
        {
            get
            {
                return SelectElements<CompanyGroupS>();
            }
        }

        public IEnumerable<PublicContactGroupBaseS> Groups 
        {
            get 
            {
                // ConvertAll builds a new list of the same children typed as their base class, so
                // adding to the returned sequence does not change the element.
                return GroupList.ConvertAll<PublicContactGroupBaseS>(obj=>obj);
            }
        }

        public SubscriptionType Subscription 
        {
            get
            {
                // A missing subscription attribute reads as SubscriptionType.none.
                return GetAttributeEnum<SubscriptionType>("subscription", SubscriptionType.none);
            }
            set
            {
                SetAttribute<SubscriptionType>("subscription", value);
            }
        }

        #region IDmo Members

        long agsXMPP.protocol.iq.Base.IDmo.Id
        {
            get
            {
                return Id;
            }
            set
            {
                Id = value;
            }
        }

        #endregion
    }
}
