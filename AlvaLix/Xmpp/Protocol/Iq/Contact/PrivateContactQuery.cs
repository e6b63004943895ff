/*
 * Query payload that holds PrivateContactS items, bound to the private contact namespace.
 */
using System;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    /// <summary>
    /// 个人建立的企业通讯录
    /// </summary>
    public class PrivateContactQuery : QueryBase<PrivateContactS>
    {
        public PrivateContactQuery()
        {
            Namespace = Uri.X_IQ_PRIVATE_CONTACT;
        }

    }
}
