/*
 * IQ stanza whose query is an SmsTemplateQuery; it adds no members.
 */
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Sms
{
    public class SmsTemplateIq : IqBase<SmsTemplateQuery>
    {
    }
}
