/*
 * Wraps an XMPP error reply to a request IQ as an exception and keeps the library Error object so
 * callers can read its condition and text. Message joins condition and text with a CRLF. Type
 * folds the library conditions into the application's own error kinds.
 */
using System;
using agsXMPP.protocol.client;

namespace AlvaLix.Xmpp.Exceptions
{
    public class IqError : IqException
    {
        private Error error;

        public IqError(IQ requestIq, Error error)
            : base(requestIq)
        {
            this.error = error;
        }

        public override string Message
        {
            get
            {
                return error.Condition + "\r\n" + error.ErrorText;
            }
        }

        public IqErrorType Type
        {
            get
            {
                // Only ItemNotFound, Conflict and Forbidden get their own kinds. Every other
                // condition maps to Undefined.
                if (error.Condition == ErrorCondition.ItemNotFound)
                {
                    return IqErrorType.NotExists;
                }
                else if (error.Condition == ErrorCondition.Conflict)
                {
                    return IqErrorType.Conflict;
                } 
                else if (error.Condition == ErrorCondition.Forbidden)
                {
                    return IqErrorType.Forbidden;
                }
                else
                {
                    return IqErrorType.Undefined;
                }
            }
        }

        public string ErrorText
        {
            get
            {
                return error.ErrorText;
            }
        }
    }
}
