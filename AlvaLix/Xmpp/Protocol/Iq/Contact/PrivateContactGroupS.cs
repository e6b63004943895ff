/*
 * Adds no members to ContactGroupBaseS; the separate type lets PrivateContactS select its group
 * children by type.
 */
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.x.data;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class PrivateContactGroupS:ContactGroupBaseS
    {
        public PrivateContactGroupS()
        {
        }
    }
}
