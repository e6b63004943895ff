/*
 * IQ carrying a private contact group query. The caller picks the IQ type, such as get or set.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    /// <summary>
    /// 个人建立的企业通讯录Iq
    /// </summary>
    public class PrivateContactGroupIq : IqBase<PrivateContactGroupQuery>
    {
        public PrivateContactGroupIq(IqType type)
            : base(type)
        {

        }
    }
}
