/*
 * Query payload whose children are private contact groups, under the private contact group
 * namespace.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class PrivateContactGroupQuery : QueryBase<PrivateContactGroupS>
    {
        public PrivateContactGroupQuery()
        {
            Namespace = Uri.X_IQ_PRIVATE_CONTACT_GROUP;
        }
    }
}
