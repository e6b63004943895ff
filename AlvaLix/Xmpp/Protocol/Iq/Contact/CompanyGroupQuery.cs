/*
 * Query payload whose children are company group items, bound to the company group namespace.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class CompanyGroupQuery : QueryBase<CompanyGroupS>
    {
        public CompanyGroupQuery()
        {
            Namespace = Uri.X_IQ_COMPANY_GROUP;
        }
    }
}
