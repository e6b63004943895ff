/*
 * Request IQ whose payload is a ContactQuery.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    /// <summary>
    /// 获取通讯录的节点
    /// </summary>
    public class ContactIq : IqBase<ContactQuery>
    {
        public ContactIq()
        {
        }
    }
}
