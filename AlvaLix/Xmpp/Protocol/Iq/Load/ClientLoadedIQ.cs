/*
 * Set-type IQ carrying an empty jabber:iq:clientloaded query; it gets a fresh stanza id when
 * constructed.
 */
using agsXMPP.protocol.client;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Load
{
    public class ClientLoadedIQ : IQ
    {
        public ClientLoadedIQ() : base(IqType.set)
        {
            this.Query = new Element("query", string.Empty, "jabber:iq:clientloaded");
            GenerateId();
        }
    }
}
