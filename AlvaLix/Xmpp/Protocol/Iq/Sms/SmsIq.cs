/*
 * IQ stanza whose query is an SmsQuery; it adds no members.
 */
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Sms
{
    public class SmsIq : IqBase<SmsQuery>
    {
    }
}
