/*
 * Query payload typed to CompanyS children and set to the company namespace.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public class CompanyQuery : QueryBase<CompanyS>
    {
        public CompanyQuery():base()
        {
            Namespace = Uri.X_IQ_COMPANY;
        }
    }
}
