using System;
using agsXMPP.protocol.client;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Daos.Local;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// Text chat message whose content is kept as RTF; Rtf returns BodyRtf, so whatever is stored
    /// there is what callers read back.
    /// </summary>
    public class TextChatMessage : ChatMessage, ITextChatMessage
    {
        #region 构造方法
        public TextChatMessage() { }

        /// <summary>
        /// Built from an incoming Message; the message starts unread and flagged as a dialog
        /// message.
        /// </summary>
        public TextChatMessage(Message messageS, DateTime sendTime, ChatScene scene, string senderName, IChatSession chatSession)
            : base(messageS, sendTime, scene, chatSession)
        {
            this.Subject = messageS.Subject;
            this.BodyRtf = messageS.BodyRtf;

            this.SenderName = senderName;
            this.Unread = true;

            this.MessageFlag = ChatMessageType.TextChatMessage;
        }

        /// <summary>
        /// Same as the Message overload but copies from an existing IChatMessage, taking its Rtf
        /// as the body.
        /// </summary>
        public TextChatMessage(IChatMessage messageS, DateTime sendTime, ChatScene scene, string senderName, IChatSession chatSession)
            : base(messageS, sendTime, scene, chatSession)
        {
            this.Subject = messageS.Subject;
            this.BodyRtf = messageS.Rtf;

            this.SenderName = senderName;
            this.Unread = true;
            this.MessageFlag = ChatMessageType.TextChatMessage;
        }
        #endregion
        #region ITextChatMessage 成员

        public string BodyRtf { get; set; }

        #endregion

        #region IChatMessage 重载
        /// <summary>
        /// 富文本格式的内容！如有更多需要，可从中衍生出方法！
        /// </summary>
        public override string Rtf
        {
            get { return BodyRtf; }
        }
        #endregion
    }
}
