/*
 * Builds the notification title for a reply to a subscription request: the sender label followed
 * by an agree or a refuse text resource, chosen by Result.
 */
using AlvaLix.Enums;
using AlvaLix.Entities.Tools.IM.Impl;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Entities.Communication.IM.Impl
{
    public class ReplySubscribeMessage : Verification, IReplySubscribeMessage
    {
        public override string GetNotifyTitle()
        {
            if (this.Result == ReplyResult.Agree)
            {
                return this.SenderLabel + Resources.MSG217;
            }
            else if (this.Result == ReplyResult.Refuse)
            {
                return this.SenderLabel + Resources.MSG218;
            }
            // Any other Result value gives a null title.
            return null;
        }


        public ReplyResult Result { get; set; }
    }
}
