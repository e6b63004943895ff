/*
 * Company group item; it inherits id, description, subscription and weight from the group base
 * classes.
 */
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.iq.roster;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class CompanyGroupS : PublicContactGroupBaseS
    {
        public CompanyGroupS()
            : base()
        {
        }
    }
}
