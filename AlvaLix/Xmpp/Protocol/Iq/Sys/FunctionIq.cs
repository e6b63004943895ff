/*
 * IQ wrapper whose payload is a FunctionQuery.
 */
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    public class FunctionIq : IqBase<FunctionQuery>
    {
        public FunctionIq() : base()
        {

        }
    }
}
