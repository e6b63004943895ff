/*
 * Verification message carrying the ReplyResult given in answer to a subscription request.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Communication.IM
{
    public interface IReplySubscribeMessage : IVerification
    {
        ReplyResult Result { get; set; }
    }
}
