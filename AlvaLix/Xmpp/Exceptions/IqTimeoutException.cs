using System;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Exceptions
{
    public class IqTimeoutException : IqException
    {
        private int waitTime;

        public IqTimeoutException(IQ requestIq, int waitTime)
            : base(requestIq)
        {
            this.waitTime = waitTime;
        }

        public override string Message
        {
            get
            {
                // Integer division truncates the milliseconds, so 60000 shows as 60 seconds and
                // 1500 shows as 1. The request XML follows on the next line.
                String myMsg = "以下IQ发送后等待" + waitTime / 1000 + "秒未回复。";
                myMsg += "\r\n" + RequestIq.ToString();
                return myMsg;
            }
        }
    }
}
