/*
 * Query of FunctionItem entries in the jabber:x:iq:permission namespace; only the namespace is set
 * here.
 */
using agsXMPP.protocol.iq.Base;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.client;
namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class FunctionQuery : QueryBase<FunctionItem>
    {
        public FunctionQuery()
        {
            Namespace = "jabber:x:iq:permission";
        }
    }
}
