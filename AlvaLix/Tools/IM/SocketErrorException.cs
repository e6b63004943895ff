/*
 * Wraps a SocketError code in an ApplicationException whose text is a fixed prefix followed by the
 * code.
 */
using System;
using System.Net.Sockets;

namespace AlvaLix.Tools.IM
{
    public class SocketErrorException : System.ApplicationException
    {
        private SocketError errorCode;

        public SocketErrorException(SocketError errorCode)
        {
            this.errorCode = errorCode;
        }

        public SocketError ErrorCode
        {
            get { return errorCode; }
        }

        /// <summary>
        /// The message is built from the stored code on every read; the base constructor is given
        /// no message.
        /// </summary>
        public override string Message
        {
            get
            {
                return "Socket异常:" + errorCode;
            }
        }
    }
}
