/*
 * Query element in the jabber:x:iq:smscount namespace. It wraps one smscount child that holds two
 * integer balances, totalbalance and userbalance, as attributes.
 */
using agsXMPP.Xml.Dom;
namespace AlvaLix.Xmpp.Protocol.Iq.Sms
{
    public class SmsCountQuery : Element
    {
        public SmsCountQuery()
        {
            TagName = "query";
            Namespace = "jabber:x:iq:smscount";
        }

        public SmsCount SmsCount 
        {
            get
            {
                // Reads the first SmsCount child; the query holds no count until one is added or
                // parsed in.
                return SelectSingleElement<SmsCount>();
            }
        }
    }

    public class SmsCount : Element
    {
        public SmsCount()
        {
            TagName = "smscount";
            Namespace = "jabber:x:iq:smscount";
        }

        /// <summary>
        /// Read and written as the totalbalance attribute through the integer attribute helpers.
        /// </summary>
        public int TotalBalance 
        {
            get
            {
                return GetAttributeInt("totalbalance");
            }
            set
            {
                SetAttribute("totalbalance", value);
            }
        }

        public int UserBalance 
        {
            get
            {
                return GetAttributeInt("userbalance");
            }
            set
            {
                SetAttribute("userbalance", value);
            }
        }
    }
}
