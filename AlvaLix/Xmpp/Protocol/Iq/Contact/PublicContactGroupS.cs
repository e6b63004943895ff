/*
 * Adds no members to PublicContactGroupBaseS; it only gives public contact groups a concrete type.
 */
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.roster;
using agsXMPP.protocol.x.data;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class PublicContactGroupS : PublicContactGroupBaseS
    {
        public PublicContactGroupS()
        {
        }
    }
}
