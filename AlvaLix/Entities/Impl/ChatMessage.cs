/*
 * Holds one chat message. It can be built from a raw XMPP Message, from another IChatMessage, or
 * from only a scene and a session. The From and To setters keep the bare-address strings in step
 * with the Jids, while FromBareStr and ToBareStr can also be set on their own, as the copy
 * constructor does. When a chat session is attached, it supplies ChatterBare and ChatterName and
 * overrides any stored values. Subclasses supply Rtf and may redefine Body and Stored.
 */
using System;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Daos.Local;

namespace AlvaLix.Entities.Impl
{
    public abstract class ChatMessage : IChatMessage
    {
        /// <summary>
        /// 消息节点，可以为空
        /// </summary>
        private Message innerMessage;
        /// <summary>
        /// Optional; when set, it takes over ChatterBare and ChatterName.
        /// </summary>
        private IChatSession chatSession;


        public IChatSession ChatSession
        {
            get { return chatSession; }
            set { chatSession = value; }
        }


        /// <summary>
        /// 原始的Xmpp消息，如果有的话
        /// </summary>
        public agsXMPP.protocol.client.Message InnerMessage
        {
            get { return innerMessage; }
        }

        public abstract string Rtf { get; }

        #region 构造函数


        /// <summary>
        /// Leaves Stored and NeedAppendMsgQueue false, Unread true and SendTime at the time of
        /// construction.
        /// </summary>
        protected ChatMessage()
        {
        }

        /// <summary>
        /// A message created with a scene is marked for storage and for the message queue by
        /// default.
        /// </summary>
        protected ChatMessage(ChatScene scene, IChatSession chatSession)
            : this()
        {
            this.chatSession = chatSession;
            this.Scene = scene;
            this.Stored = true;
            this.NeedAppendMsgQueue = true;
        }

        protected ChatMessage(Message msg, DateTime sendTime, ChatScene scene, IChatSession chatSession)
            : this(scene, chatSession)
        {
            // A null msg leaves only the scene, the session and the two flags set. Otherwise
            // msg.From and msg.To must not be null, because their Bare values are read directly.
            if (msg != null)
            {
                this.innerMessage = msg;
                this.MsgId = msg.MsgId;
                this.From = msg.From;
                this.To = msg.To;
                this.FromBareStr = msg.From.Bare;
                this.ToBareStr = msg.To.Bare;
                this.Body = msg.Body;
                this.Subject = msg.Subject;
                // The time comes from the argument, not from the message stanza.
                this.SendTime = sendTime;
            }
        }

        /// <summary>
        /// Copies only the bare-address strings, so From, To and InnerMessage stay null on a
        /// message rebuilt from another IChatMessage.
        /// </summary>
        protected ChatMessage(IChatMessage msg, DateTime sendTime, ChatScene scene, IChatSession chatSession)
            : this(scene, chatSession)
        {
            if (msg != null)
            {
                this.MsgId = msg.MsgId;
                this.FromBareStr = msg.FromBareStr;
                this.ToBareStr = msg.ToBareStr;
                this.Body = msg.Body;
                this.Subject = msg.Subject;
                this.SendTime = sendTime;
            }

        }

        #endregion
        private Jid from;
        /// <summary>
        /// 消息发送者的Jid
        /// </summary>
        public Jid From
        {
            get { return from; }
            set
            {
                from = value;
                // A null Jid stores an empty string rather than null, so FromBareStr is null only
                // before From is set or when null is assigned to it directly.
                fromBareStr = null == value ? "" : value.Bare;
            }
        }

        /// <summary>
        /// Swaps sender and receiver, as for a reply.
        /// </summary>
        public void SwitchDirection()
        {
            // Goes through the setters, so FromBareStr and ToBareStr are swapped along with the
            // Jids.
            Jid oldFrom = this.From;
            this.From = this.To;
            this.To = oldFrom;
        }

        public void GenerateId()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            this.MsgId = Guid.NewGuid().ToString("N");
        }

        private string fromBareStr;
        public string FromBareStr
        {
            get { return fromBareStr; }
            set { fromBareStr = value; }
        }

        private Jid to;
        /// <summary>
        /// 消息接收人的Jid
        /// </summary>
        public Jid To
        {
            get { return to; }
            set
            {
                to = value;
                toBareStr = null == value ? "" : value.Bare;
            }
        }

        private string toBareStr;
        public string ToBareStr
        {
            get { return toBareStr; }
            set { toBareStr = value; }
        }

        private string chatterBare;
        /// <summary>
        /// 聊天者Jid
        /// </summary>
        public string ChatterBare
        {
            get
            {
                // The session's Jid wins; the stored value is returned only when no session is
                // attached.
                if (this.chatSession != null)
                {
                    return this.chatSession.Jid.Bare;
                }
                else
                {
                    return chatterBare;
                }
            }
            set{chatterBare = value;}
        }

        private String chatterName;
        /// <summary>
        /// 聊天人名
        /// </summary>
        public string ChatterName
        {
            get
            {
                // Follows the same rule as ChatterBare: the session's name wins over the stored
                // one.
                if (this.chatSession != null)
                {
                    return this.chatSession.ChatterName;
                }
                else
                {
                    return chatterName;
                }
            }
            set { chatterName = value; }
        }

        public String MsgId { get; set; }

        public String Subject { get; set; }

        public String Thread { get; set; }


        private DateTime sendDate;
        public DateTime SendDate
        {
            // Derived from SendTime with the time of day cut to midnight, so a 14:30 send time
            // gives 00:00 of the same day.
            get { return this.SendTime.Date; }
            set { sendDate = value; }
        }

        /// <summary>
        /// Defaults to the moment the object is created; the message constructors replace it only
        /// when they are given a source message.
        /// </summary>
        private DateTime sendTime = DateTime.Now;
        public DateTime SendTime
        {
            get { return sendTime; }
            set
            {
                sendTime = value;
            }
        }

        public String SenderName { get; set; }


        public virtual String Body { get; set; }


        public long Id { get; set; }

        public ChatScene Scene { get; set; }

        /// <summary>
        /// A new message starts out unread.
        /// </summary>
        private bool unread = true;
        public bool Unread
        {
            get { return unread; }
            set { unread = value; }
        }



        private ChatMessageType messageFlag;
        public ChatMessageType MessageFlag
        {
            get { return this.messageFlag; }
            set { this.messageFlag = value; }
        }

        /// <summary>
        /// Virtual so subclasses can add conditions; FileMessage also requires a Status.
        /// </summary>
        public virtual bool Stored { get; set; }

        public bool NeedAppendMsgQueue { get; set; }


    }
}
