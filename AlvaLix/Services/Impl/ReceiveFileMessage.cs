/*
 * Represents an incoming file transfer as a chat message. One constructor builds it from a live
 * negotiation made of IQ and SI objects, and the other builds it from a locally known IFileInfo.
 * In the first case, an OfflineQuery in the IQ marks the transfer offline and supplies
 * OfflineFileType. When no explicit Body has been set, Body is generated from Status. IsOffline
 * chooses between two template sets, and Status chooses the template within a set. Initiator reads
 * the sender from the offline query's data form, or falls back to From.
 */
using System;
using agsXMPP.protocol.extensions.si;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Tools.IM;
using agsXMPP.protocol.extensions.filetransfer;
using AlvaLix.Setting;
using AlvaLix.Services.Impl;
using AlvaLix.Xmpp.Protocol.Iq.offline;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities.Base;
using AlvaLix.Util;

namespace AlvaLix.Services.Impl {
    /// <summary>
    /// 接收文件消息类型。
    /// </summary>
    public class ReceiveFileMessage : FileMessage, IReceiveFileMessage {
        #region 私有字段

        /// <summary>
        /// 同传协议消息
        /// </summary>
        private IQ iq;

        /// <summary>
        /// XEP-0095。
        /// </summary>
        private SI si;

        /// <summary>
        /// XEP-0096。
        /// </summary>
        private File file;

        #endregion

        #region 属性及索引器

        /// <summary>
        /// 获取XEP-0096接口SI。
        /// </summary>
        public SI Si { get { return si; } }

        #endregion

        #region 构造方法

        /// <summary>
        /// 空构造方法。
        /// </summary>
        public ReceiveFileMessage() { }

        /// <summary>
        /// 在线接收文件消息构造方法。
        /// </summary>
        /// <param name="senderName">发送者姓名。</param>
        /// <param name="sendTime">发送时间。</param>
        /// <param name="iq">同传接口IQ。</param>
        /// <param name="si">XEP-0095接口SI。</param>
        /// <param name="chatSession">聊天会话项。</param>
        public ReceiveFileMessage(string senderName, DateTime sendTime, IQ iq, SI si, IChatSession chatSession)
            : base(si.Id, sendTime, ChatScene.OneToOne, senderName, chatSession) {
            // si must not be null, because si.Id is evaluated for the base constructor call before
            // this body runs. When iq is null, From, To, MsgId and MessageFlag keep their base
            // values.
            if (iq != null) {//当前文件消息对象的对应同传信息体。
                this.iq = iq;
                // From comes from the chat session's Jid, not from iq, so chatSession must not be
                // null whenever iq is given.
                From = chatSession.Jid;
                To = iq.To;
                MsgId = iq.MsgId;
                MessageFlag = Daos.Local.ChatMessageType.ReceiveFileMessage;
            }

            this.si = si;
            file = si.File;
            // Only an OfflineQuery payload makes the message offline. Its Tag is kept as the
            // offline file type.
            if (iq != null && iq.Query != null && iq.Query is OfflineQuery) {
                IsOffline = true;
                OfflineFileType = (iq.Query as OfflineQuery).Tag;
            }
            // Without a file element, FileSize and FileName keep their base values.
            if (file != null) {
                FileSize = file.Size;
                FileName = file.Name;
            }
        }

        /// <summary>
        /// 离线接收文件消息构造方法。
        /// </summary>
        /// <param name="fileInfo">通过定位地址得到的本地文件传输相关信息</param>
        /// <param name="sendTime">发送时间。</param>
        /// <param name="chatScene">聊天场景。</param>
        public ReceiveFileMessage(IFileInfo fileInfo, DateTime sendTime, ChatScene chatScene)
            : base(fileInfo.Sid, sendTime, chatScene, string.Empty, null) {
            // This path sets no iq, si or file, so Iq and Si return null. The sender name is
            // empty, and the chat session is null.
            FileFullName = fileInfo.FileFullName;
            FileSize = fileInfo.FileSize;
            FileName = fileInfo.FileName;
        }

        #endregion

        #region IMessage成员重写

        /// <summary>
        /// 获取同传协议消息。
        /// </summary>
        public IQ Iq { get { return iq; } }

        #endregion

        #region 抽象方法

        /// <summary>
        /// 取得消息体内容。
        /// </summary>
        /// <returns>实际消息内容。</returns>
        protected override string GetMessageContent() {
            // IsOffline selects which template set formats the current Status.
            if (!IsOffline) {
                return GetOnlineMessage();
            }

            return GetOfflineMessage();
        }

        #region 短方法

        private string GetOnlineMessage() {
            // Any status without a case here, for example NextAccept, yields an empty string.
            string messageContent = string.Empty;

            switch (Status) {
                case FileTransferStatus.Sending:
                    messageContent = string.Format(Resource.Properties.Resources.MSG202, FileName);
                    break;
                case FileTransferStatus.Completed:
                    messageContent = string.Format(Resource.Properties.Resources.MSG203, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.OverwriteFileInUse:
                    messageContent = string.Format(Resource.Properties.Resources.MSG204, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.CanceledBySender:
                    messageContent = string.Format(Resource.Properties.Resources.MSG205, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.CanceledOnlineToOffline:
                    messageContent = string.Format(Resource.Properties.Resources.MSG206, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.CanceledByReceive:
                    messageContent = string.Format(Resource.Properties.Resources.MSG193, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.Rejected:
                    messageContent = string.Format(Resource.Properties.Resources.MSG207, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.Interrupted:
                    // An interrupted transfer also passes the transmitted size as a third
                    // placeholder.
                    messageContent = string.Format(Resource.Properties.Resources.MSG196, FileName, StringUtils.HRSize(FileSize), StringUtils.HRSize(TransmittedSize));
                    break;
                case FileTransferStatus.NotConnectToHost:
                    messageContent = string.Format(Resource.Properties.Resources.MSG197, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.ProxySocks5Error:
                    messageContent += string.Format(Resource.Properties.Resources.MSG208, FileName, StringUtils.HRSize(FileSize));
                    break;
            }

            return messageContent;
        }

        private string GetOfflineMessage() {
            // Any status without a case here, for example CanceledOnlineToOffline, yields an empty
            // string.
            string messageContent = string.Empty;

            switch (Status) {
                case FileTransferStatus.Sending:
                    messageContent = string.Format(Resource.Properties.Resources.MSG209, FileName);
                    break;
                case FileTransferStatus.Completed:
                    messageContent = string.Format(Resource.Properties.Resources.MSG210, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.OverwriteFileInUse:
                    // OverwriteFileInUse uses the same template, MSG204, as the online path.
                    messageContent = string.Format(Resource.Properties.Resources.MSG204, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.NextAccept:
                    messageContent = string.Format(Resource.Properties.Resources.MSG211, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.CanceledBySender:
                    messageContent = string.Format(Resource.Properties.Resources.MSG200, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.CanceledByReceive:
                    messageContent = string.Format(Resource.Properties.Resources.MSG212, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.Rejected:
                    messageContent = string.Format(Resource.Properties.Resources.MSG213, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.Interrupted:
                    messageContent = string.Format(Resource.Properties.Resources.MSG214, FileName, StringUtils.HRSize(FileSize), StringUtils.HRSize(TransmittedSize));
                    break;
                case FileTransferStatus.NotConnectToHost:
                    messageContent = string.Format(Resource.Properties.Resources.MSG215, FileName, StringUtils.HRSize(FileSize));
                    break;
                case FileTransferStatus.ProxySocks5Error:
                    messageContent += string.Format(Resource.Properties.Resources.MSG216, FileName, StringUtils.HRSize(FileSize));
                    break;
            }

            return messageContent;
        }

        #endregion

        #endregion

        #region 虚拟属性

        /// <summary>
        /// 获取/设置消息内容。
        /// </summary>
        public override string Body {
            get {
                // An explicitly set Body takes priority. When it is null or empty, the text is
                // generated again on every read, so it follows later Status changes. Setting Body
                // to an empty string brings the generated text back.
                if (string.IsNullOrEmpty(base.Body)) {
                    return GetMessageContent();
                }

                return base.Body;
            }
            set {
                base.Body = value;
            }
        }

        /// <summary>
        /// 获取文件的发送者。
        /// </summary>
        public Jid Initiator {
            get {
                // For an offline transfer the sender is taken from the "initiator" field of the
                // query's data form. Otherwise From is returned, which the online constructor set
                // from the chat session.
                if (iq != null && iq.Query != null && iq.Query is OfflineQuery) {
                    OfflineQuery offlineQuery = iq.Query as OfflineQuery;
                    string initiatorStr = offlineQuery.Data.GetFieldValue("initiator");
                    return new Jid(initiatorStr);
                } else {
                    return From;
                }
            }
        }

        #endregion
    }
}
