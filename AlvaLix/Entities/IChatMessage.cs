using System;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Daos.Local;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities
{
    /// <summary>
    /// A stored chat message together with its addressing and state.
    /// </summary>
    public interface IChatMessage : IStandardLocalEntity
    {
        /// <summary>
        /// 消息会话
        /// </summary>
        IChatSession ChatSession { get; set; }

        /// <summary>
        /// Full jids of the sender and recipient.
        /// </summary>
        Jid From { get; set; }

        Jid To { get; set; }

        /// <summary>
        /// Bare-jid strings of From and To, kept for storage and lookup.
        /// </summary>
        string FromBareStr { get; set; }

        string ToBareStr { get; set; }

     
        /// <summary>
        /// 对象的JidBare
        /// </summary>
        string ChatterBare { get; set; }

        /// <summary>
        /// 对象的名称
        /// </summary>
        string ChatterName { get; set; }

        /// <summary>
        /// 交换寄件人与收件人对调
        /// </summary>
        void SwitchDirection();

        /// <summary>
        /// 消息ID
        /// </summary>
        string MsgId { get; set; }

        /// <summary>
        /// 生成ID
        /// </summary>
        void GenerateId();

        /// <summary>
        /// Protocol thread id that links related messages.
        /// </summary>
        String Thread { get; set; }

        /// <summary>
        /// 交互发生日期
        /// </summary>
        DateTime SendDate { get; set; }
        /// <summary>
        /// 交互发生时间
        /// </summary>
        DateTime SendTime { get; set; }
        /// <summary>
        /// 发送者的名字
        /// </summary>
        string SenderName { get; set; }
        /// <summary>
        /// 主题
        /// </summary>
        string Subject { get; set; }
        /// <summary>
        /// 文本消息
        /// </summary>
        string Body { get; set; }
        /// <summary>
        /// Read-only rich text form of the body.
        /// </summary>
        string Rtf { get; }

        /// <summary>
        /// 聊天场景
        /// </summary>
        ChatScene Scene { get; set; }

        /// <summary>
        /// The protocol message behind this one. Its headers carry the custom type that MessageFlag
        /// reflects.
        /// </summary>
        Message InnerMessage { get; }

        /// <summary>
        /// 未读
        /// </summary>
        bool Unread { get; set; }

        /// <summary>
        /// 消息类别
        /// </summary>
        ChatMessageType MessageFlag { get; set; }
        /**
         * 当前消息是否存储,true存储过了，false没有存储过
         */
        bool Stored { get; set; }
        /**
         * 是否需要添加非打开聊天框的消息,为true时会在关闭聊天框后添加到末尾
         */
        bool NeedAppendMsgQueue { get; set; }
    }
}
