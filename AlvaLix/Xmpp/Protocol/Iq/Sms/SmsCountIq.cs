/*
 * Get-type IQ addressed to the given Jid, with an SmsCountQuery as its query.
 */
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.Base;
using agsXMPP;

namespace AlvaLix.Xmpp.Protocol.Iq.Sms
{
    public class SmsCountIq : IqBase<SmsCountQuery>
    {
        public SmsCountIq(Jid to)
            : base(IqType.get)
        {
            this.To = to;
        }
    }
}
