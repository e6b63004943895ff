/*
 * Exception that carries a request and an unexpected reply IQ. Message prints a fixed heading and
 * then the reply's XML on the next line.
 */
using System;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Exceptions
{
    public class UnknownIqException : IqException
    {
        private IQ responseIq;

        public UnknownIqException(IQ requestIq, IQ responseIq)
            : base(requestIq)
        {
            this.responseIq = responseIq;
        }

        public override string Message
        {
            get
            {
                String myMsg = "未知的IQ返回结果：";
                myMsg += "\r\n" + responseIq.ToString();
                return myMsg;

            }
        }
    }
}
