/*
 * Base for contact items that adds a subscription attribute and exposes the inherited id through
 * IDmo. Subclasses such as public contacts add their own attributes to the same element.
 */
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public abstract class ContactBaseS : agsXMPP.protocol.Base.ContactS, IDmo
    {
        
        /// <summary>
        /// 订阅状态
        /// </summary>
        public SubscriptionType Subscription
        {
            // A missing subscription attribute reads as none.
            get { return GetAttributeEnum<SubscriptionType>("subscription", SubscriptionType.none); }
            set { SetAttribute<SubscriptionType>("subscription", value); }
        }

        #region IDmo 成员

        /// <summary>
        /// The explicit implementation forwards to base.Id, so IDmo callers and direct callers see
        /// the same value.
        /// </summary>
        long IDmo.Id
        {
            get
            {
                return base.Id;
            }
            set
            {
                base.Id = value;
            }
        }
        #endregion
    }
}
