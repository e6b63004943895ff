/*
 * IQ stanza with a UserSettingQuery whose IQ type must be given at construction.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class UserSettingIq : IqBase<UserSettingQuery>
    {
        public UserSettingIq(IqType type) : base(type) { }
    }
}
