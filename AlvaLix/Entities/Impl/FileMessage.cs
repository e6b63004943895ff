/*
 * Base for chat messages that carry a file transfer. It adds the file name, size, progress,
 * transfer status, an offline flag and a transfer session id on top of ChatMessage. It has no
 * rich-text form, and it counts as stored only once a transfer status exists.
 */
using System;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Daos.Local;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Impl
{
    public abstract class FileMessage : ChatMessage, IFileChatMessage
    {
        /// <summary>
        /// 会话ID,文件传输有效
        /// </summary>
        private string sid;

        /// <summary>
        /// 是否离线文件消息
        /// </summary>
        private bool isOffline;

        public FileMessage()
        {
        }


        public FileMessage(string sid, DateTime sendTime, ChatScene scene, string senderName, IChatSession chatSession)
            : this((IChatMessage)null, sendTime, scene, senderName, chatSession)
        {
            // Sid has no setter, so this constructor is the only place it gets a value.
            this.sid = sid;
        }

        public FileMessage(IChatMessage msg, DateTime sendTime, ChatScene scene, string senderName, IChatSession chatSession)
            : base(msg, sendTime, scene, chatSession)
        {
            this.SenderName = senderName;
        }

        protected virtual String GetMessageContent()
        {
            return "";
        }

        public override string Rtf
        {
            get { return null; }
        }

        public string FileFullName { get; set; }

        public FileTransferStatus? Status { get; set; }

        public override bool Stored
        {
            get
            {
                // A message without a Status reports itself as not stored even when the base flag
                // is true, such as the flag set by the scene constructor.
                return base.Stored && Status != null;
            }
            set
            {
                base.Stored = value;
            }
        }

        public string FileName { get; set; }

        public long FileSize { get; set; }

        public long TransmittedSize { get; set; }

        public bool TransferCompleted { get; set; }

        public bool IsOffline
        {
            get { return this.isOffline; }
            set { this.isOffline = value; }
        }

        public FileElementTag OfflineFileType { get; set; }

        /// <summary>
        /// 会话ID
        /// </summary>
        public string Sid
        {
            get { return sid; }
        }
    }
}
