/*
 * Maps chatter items onto XML attributes. ChatterS stores each field as an attribute of its own
 * element, ChatterQuery holds those items in a query, and ChartterIq carries that query in an IQ
 * whose constructor adds a new query and a fresh id. Roster and work-group items derive from
 * ChatterS and reset the namespace in their own constructors, which run after this one, so they
 * keep the same attributes under another namespace.
 */
using agsXMPP.protocol.Base;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Xmpp;

namespace agsXMPP.protocol.iq.chatter
{
    /// <summary>
    /// A user one can chat with: &lt;item jid=".." .../&gt; in jabber:x:iq:chatter (and the base of colleagues,
    /// friends and work-group members).
    /// </summary>
    public class ChatterS : ContactS
    {
        public ChatterS()
        {
            // Derived item constructors run after this line, so a namespace they set replaces this
            // one.
            Namespace = Uri.X_IQ_CHATTER;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the namespace is set before the jid
        /// attribute is written.
        /// </summary>
        public ChatterS(Jid jid) : this()
        {
            Jid = jid;
        }

        public Jid Jid
        {
            get { return GetAttributeJid("jid"); }
            set { SetAttribute("jid", value); }
        }

        public string Nickname
        {
            get { return GetAttribute("nickname"); }
            set { SetAttribute("nickname", value); }
        }

        public string Signature
        {
            get { return GetAttribute("signature"); }
            set { SetAttribute("signature", value); }
        }

        public string DepartmentName
        {
            get { return GetAttribute("departmentName"); }
            set { SetAttribute("departmentName", value); }
        }

        public string DepartmentCoding
        {
            get { return GetAttribute("departmentCoding"); }
            set { SetAttribute("departmentCoding", value); }
        }

        public string PostNames
        {
            get { return GetAttribute("postNames"); }
            set { SetAttribute("postNames", value); }
        }

        public string SipExt
        {
            get { return GetAttribute("sipExt"); }
            set { SetAttribute("sipExt", value); }
        }

        /// <summary>
        /// Unlike the text fields, this one is read through the long accessor rather than as a
        /// string.
        /// </summary>
        public long SipServerId
        {
            get { return GetAttributeLong("sipServerId"); }
            set { SetAttribute("sipServerId", value); }
        }

        public string ShortNO
        {
            get { return GetAttribute("shortNO"); }
            set { SetAttribute("shortNO", value); }
        }

        public SubscriptionType Subscription
        {
            // With no subscription attribute the getter falls back to none; the setter writes the
            // enum member's name from ToString.
            get { return GetAttributeEnum("subscription", SubscriptionType.none); }
            set { SetAttribute("subscription", value.ToString()); }
        }

        /// <summary>
        /// NONE is written as no ask attribute.
        /// </summary>
        public AskType Ask
        {
            get { return GetAttributeEnum("ask", AskType.NONE); }
            set { SetAttribute("ask", value == AskType.NONE ? null : value.ToString()); }
        }
    }

    public class ChatterQuery : QueryBase<ChatterS>
    {
        /// <summary>
        /// Uses the same namespace constant as ChatterS, so the query and its items share a
        /// namespace.
        /// </summary>
        public ChatterQuery()
        {
            Namespace = Uri.X_IQ_CHATTER;
        }
    }

    /// <summary>
    /// get: one ChatterS with the jid asked for; set: the user's own changed fields. The reply holds one ChatterS.
    /// </summary>
    public class ChartterIq : IqBase<ChatterQuery>
    {
    }
}
