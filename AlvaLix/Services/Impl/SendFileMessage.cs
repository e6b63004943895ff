/*
 * Chat entry for a one-to-one file send: the stored body, if any, is used, and otherwise the text
 * is built from the transfer's current status. GetMessageContent chooses the online or offline
 * wording from IsOffline. Each of those maps Status to a resource string filled with the file name
 * and, in most branches, the human-readable size from StringUtils.HRSize. The recipient JID is
 * fixed by the main constructor and can only be read afterwards.
 */
using System;
using agsXMPP;
using agsXMPP.protocol.x.muc;
using agsXMPP.protocol.iq.vcard;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities;
using AlvaLix.Resource.Properties;
using AlvaLix.Util;
using AlvaLix.Entities.Contact;


namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// 发送文件消息体
    /// </summary>
    public class SendFileMessage : FileMessage ,ISendFileMessage
    {
        /// <summary>
        /// Recipient JID, set only by the four-argument constructor; the parameterless constructor
        /// leaves it null.
        /// </summary>
        private Jid target;

        /// <summary>
        /// Sets neither target nor MessageFlag, so both keep whatever defaults apply.
        /// </summary>
        public SendFileMessage() { }

        /// <summary>
        /// 新建一个传送方式的发送文件消息实体
        /// </summary>
        /// <param name="target"></param>
        /// <param name="sid"></param>
        public SendFileMessage(string senderName, DateTime sendTime, string sid, Jid target)
            : base(sid, sendTime, ChatScene.OneToOne, senderName, Chatter.FindChatter(target.Bare))
        {
            // The chatter is looked up from target's bare JID, so target must not be null.
            this.target = target;

            // Tags the entry as a send-file message, just as TextChatMessage tags itself with
            // ChatMessageType.TextChatMessage.
            this.MessageFlag = Daos.Local.ChatMessageType.SendFileMessage;
        }

        /// <summary>
        /// 根据传送方式，获得对应的消息体内容
        /// </summary>
        /// <returns></returns>
        protected override string GetMessageContent()
        {
            // Offline and online transfers use different texts for Sent, CanceledByReceive and
            // Rejected.
            if (!this.IsOffline)
            {
                // For example, an online transfer in Completed status yields MSG192 filled with
                // the file name and its human-readable size.
                return GetOnlineMessage();
            }
            else
            {
                // For the same Completed status, offline sends use MSG199 rather than MSG192.
                return GetOfflineMessage();
            }
        }

        /// <summary>
        /// 获取在线文件传输的聊天的消息内容
        /// </summary>
        /// <returns></returns>
        public string GetOnlineMessage()
        {
            // A status not listed below yields an empty body.
            string msgBody = string.Empty;
            // Sending passes only the file name; every later branch also passes the size as the
            // second format argument.
            if (this.Status == FileTransferStatus.Sending)
            {
                //MSG191={0}:是否要传输？
                msgBody = string.Format(Resources.MSG191, this.FileName);
            }
            else if (this.Status == FileTransferStatus.Completed)
            {
                //MSG192=发送文件{0}({1})成功。
                msgBody = string.Format(Resources.MSG192, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.CanceledBySender)
            {
                // MSG193=对方已中止传输： {0}({1})。
                msgBody = string.Format(Resources.MSG193, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.CanceledByReceive)
            {
                //MSG194=您已中止传输： {0}({1})。
                msgBody = string.Format(Resources.MSG194, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.Rejected)
            {
                //MSG195=对方拒绝接受： {0}({1})。
                msgBody = string.Format(Resources.MSG195, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.Interrupted)
            {
                //MSG196=传送文件 {0}({1}) 失败，已经成功接收了 {2} 。
                msgBody = string.Format(Resources.MSG196, this.FileName, StringUtils.HRSize(this.FileSize), StringUtils.HRSize(this.TransmittedSize));
            }
            else if (this.Status == FileTransferStatus.NotConnectToHost)
            {
                //MSG197=无法传送文件{0}到对方.
                msgBody = string.Format(Resources.MSG197, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.FileReadError)
            {
                //MSG198=文件:{0}读取失败,文件可能已被删除或更名.
                msgBody = string.Format(Resources.MSG198, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            // Interrupted is the only branch that adds a third argument, the human-readable
            // TransmittedSize.
            return msgBody;
        }


        /// <summary>
        /// 离线文件传输方式,获取 聊天界面项文件消息
        /// </summary>
        /// <returns></returns>
        public string GetOfflineMessage()
        {
            string msgBody = string.Empty;

            // Compared with the online texts, only Completed (MSG199), CanceledByReceive (MSG200)
            // and Rejected (MSG201) differ; every other status reuses the online resource key.
            if (this.Status == FileTransferStatus.Sending)
            {
                //MSG191 = "{0}:是否要传输？";
                msgBody = string.Format(Resources.MSG191, this.FileName);
            }
            else if (this.Status == FileTransferStatus.Completed)
            {
                //MSG199=发送离线文件{0}({1})成功。
                msgBody = string.Format(Resources.MSG199, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.CanceledBySender)
            {
                //MSG193=对方已中止传输： {0}({1})。
                msgBody = string.Format(Resources.MSG193, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.CanceledByReceive)
            {
                //MSG200=您已放弃接收离线文件。
                msgBody = string.Format(Resources.MSG200, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.Rejected)
            {
                //MSG201=对方拒绝接受离线文件： {0}({1})。
                msgBody = string.Format(Resources.MSG201, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.Interrupted)
            {
                //MSG196=传送文件 {0}({1}) 失败，已经成功接收了 {2} 。
                msgBody = string.Format(Resources.MSG196, this.FileName, StringUtils.HRSize(this.FileSize), StringUtils.HRSize(this.TransmittedSize));
            }
            else if (this.Status == FileTransferStatus.NotConnectToHost)
            {
                //MSG197=无法传送文件{0}到对方.
                msgBody = string.Format(Resources.MSG197, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            else if (this.Status == FileTransferStatus.FileReadError)
            {
                //MSG198=文件:{0}读取失败,文件可能已被删除或更名.
                msgBody = string.Format(Resources.MSG198, this.FileName, StringUtils.HRSize(this.FileSize));
            }
            // Any status without a branch, as in the online case, yields string.Empty.
            return msgBody;
        }

        public override string Body
        {
            get
            {
                // A non-empty stored body always takes precedence, so once text is assigned it no
                // longer follows status changes.
                if (string.IsNullOrEmpty(base.Body))
                {
                    // The text is rebuilt on every read and never cached, so a later Status or
                    // TransmittedSize change shows up the next time Body is read.
                    return this.GetMessageContent();
                }
                else
                {
                    return base.Body;
                }
            }
            set
            {
                // Assigning null or an empty string makes the getter fall back to the
                // status-generated text.
                base.Body = value;
            }
        }
        /// <summary>
        /// Read-only after construction; null for instances made with the parameterless
        /// constructor.
        /// </summary>
        public Jid Target
        {
            get { return target; }
        }
    }
}
