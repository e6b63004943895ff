/*
 * Query payload of public contact groups, set to the public contact group namespace.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    /// <summary>
    /// 通讯录组
    /// </summary>
    public class PublicContactGroupQuery : QueryBase<PublicContactGroupS>
    {
        public PublicContactGroupQuery()
        {
            Namespace = Uri.X_IQ_PUBLIC_CONTACT_GROUP;
        }
    }
}
