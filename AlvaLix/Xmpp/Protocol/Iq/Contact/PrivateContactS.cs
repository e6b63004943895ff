/*
 * Private contact element in the jabber:x:iq:privateContact namespace. It adds a numeric
 * shareContactId attribute and reads its PrivateContactGroupS children as a typed list; everything
 * else is inherited from ContactBaseS.
 */
using System.Collections.Generic;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class PrivateContactS:ContactBaseS
    {
        public PrivateContactS()
        {
            Namespace = "jabber:x:iq:privateContact";
        }

        public long ShareContactId 
        {
            get
            {
                return GetAttributeLong("shareContactId");
            }
            set
            {
                SetAttribute("shareContactId", value);
            }
        }

        public List<PrivateContactGroupS> GroupList 
        {
            get
            {
                return SelectElements<PrivateContactGroupS>();
            }
        }
    }
}
