/*
 * User setting element that exposes a read-write companyName attribute.
 */
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class UserSettingS : Element
    {
        public string CompanyName
        {
            get
            {
                return GetAttribute("companyName");
            }

            set
            {
                SetAttribute("companyName", value);
            }
        }
    }
}
