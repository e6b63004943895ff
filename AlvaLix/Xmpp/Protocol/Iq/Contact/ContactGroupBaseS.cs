/*
 * Base for contact group elements that stores id, description and subscription as XML attributes
 * on the group node. Every subclass shares these attribute names, and this Id also satisfies IDmo.
 */
using System;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.iq.roster;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public abstract class ContactGroupBaseS : GroupBase, IDmo
    {
        /// <summary>
        /// 组编号
        /// </summary>
        public long Id
        {
            // Id is kept in the id attribute and parsed as a long on each read.
            get { return this.GetAttributeLong("id"); }
            set { this.SetAttribute("id", value); }
        }
        /// <summary>
        /// 描述
        /// </summary>
        public String Description
        {
            get { return this.GetAttribute("description"); }
            set { this.SetAttribute("description", value); }
        }

        /// <summary>
        /// 订阅状态
        /// </summary>
        public SubscriptionType Subscription
        {
            // A missing subscription attribute reads as none.
            get { return GetAttributeEnum<SubscriptionType>("subscription", SubscriptionType.none); }
            set { SetAttribute<SubscriptionType>("subscription", value); }
        }
    }
}
