/*
 * Query payload of public contact members, under the public contact namespace.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class PublicContactQuery : QueryBase<PublicContactS>
    {
        public PublicContactQuery()
        {
            Namespace = Uri.X_IQ_PUBLIC_CONTACT;
        }

      
    }
}
