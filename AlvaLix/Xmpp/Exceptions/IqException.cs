/*
 * Base exception for failed IQ requests. It keeps the request IQ so subclasses can include it in
 * their messages.
 */
using System;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Exceptions
{
    /// <summary>
    /// iq查询结果的异常。
    /// </summary>
    public class IqException : ApplicationException
    {
        public IqException(IQ requestIq)
        {
            this.requestIq = requestIq;
        }

        private IQ requestIq;
        protected IQ RequestIq
        {
            get { return requestIq; }
        }
        
    }
}
