/*
 * Builds a chat message from an incoming XMPP Message and a CustomMsgType. The constructor stores
 * the type, then ProcessMessage dispatches on it to a handler. Most handlers take the header value
 * read by MessageHeaderManager as Body or parse it as semicolon-separated fields. Every handler
 * sets three flags: Stored, NeedAppendMsgQueue and Unread. The work group handlers change the
 * group found by the sender's bare Jid, editing its members, name, introduction or announcement.
 * The file cancel handler updates a matching ReceiveFileMessage in the session's unread queue.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Daos.Local;
using AlvaLix.Entities.Impl;
using AlvaLix.Services.Impl;
using agsXMPP;
using agsXMPP.protocol.client;
using AlvaLix.Entities.Tools.IM;
using AlvaLix.Setting;
using System.Linq;
using AlvaLix.Util;
using AlvaLix.Resource;

namespace AlvaLix.Entities.Tools.IM.Impl {
    /// <summary>
    /// 自定义消息。
    /// </summary>
    public class CustomMessage : ChatMessage, ICustomMessage {

        #region 私有字段

        /// <summary>
        /// 自定义消息类型。
        /// </summary>
        private CustomMsgType customMsgType;

        #endregion

        #region 构造方法

        /// <summary>
        /// 空构造方法。
        /// </summary>
        public CustomMessage() { }

        /// <summary>
        /// CustomMessage实例。
        /// </summary>
        /// <param name="msg">同传协议MessageCall消息。</param>
        /// <param name="sendTime">发送时间。</param>
        /// <param name="scene">聊天场景类型。</param>
        /// <param name="senderName">发送人姓名。</param>
        /// <param name="chatSession">聊天会话项</param>
        /// <param name="customMsgType">自定义消息类型</param>
        public CustomMessage(Message msg, System.DateTime sendTime, ChatScene scene, string senderName, IChatSession chatSession, CustomMsgType customMsgType)
            : base(msg, sendTime, scene, chatSession) {

            // Subject is copied here, but ProcessWorkGroupSubjectChanged reads msg.Subject
            // directly, not this copy.
            Subject = msg.Subject;

            // Must be assigned before ProcessMessage, because the dispatch and
            // GetOfflineFileContent both read this field.
            this.customMsgType = customMsgType;

            SenderName = senderName;
            MessageFlag = ChatMessageType.CustomMessage;

            // Runs last. A type with no case in ProcessMessage makes the constructor throw.
            ProcessMessage(msg);
        }

        private void ProcessMessage(Message msg) {
            // OfflineFileAcceptSuccess and WorkGroupAddOfflineFile share one handler, as do
            // FileCancelMessage and OfflineFileCancel. OnlineToOffline goes to
            // ProcessOfflineFileCancel.
            switch (customMsgType) {
                case CustomMsgType.OfflineFileAcceptSuccess:
                case CustomMsgType.WorkGroupAddOfflineFile:
                    ProcessOfflineFileMessage(msg);
                    break;
                case CustomMsgType.ChatImageMessage:
                    ProcessChatImageMessage(msg);
                    break;
                case CustomMsgType.FileCancelMessage:
                case CustomMsgType.OfflineFileCancel:
                    ProcessFileCancelMessage(msg);
                    break;
                case CustomMsgType.WorkGroupAddFile:
                    ProcessWorkGroupAddFile(msg);
                    break;
                case CustomMsgType.WorkGroupAddMember:
                    ProcessWorkGroupAddMember(msg);
                    break;
                case CustomMsgType.WorkGroupDelMember:
                    ProcessWorkGroupDelMember(msg);
                    break;
                case CustomMsgType.WorkGroupNameChanged:
                    ProcessWorkGroupNameChanged(msg);
                    break;
                case CustomMsgType.WorkGroupSubjectChanged:
                    ProcessWorkGroupSubjectChanged(msg);
                    break;
                case CustomMsgType.OnlineToOffline:
                    ProcessOfflineFileCancel(msg);
                    break;
                case CustomMsgType.InputStatus:
                    ProcessInputStatus(msg);
                    break;
                default:
                    throw new System.NotSupportedException("CustomMsgType");
            }
        }


        /// <summary>
        /// Typing status is neither stored, queued nor marked unread, and Body is left as it was.
        /// </summary>
        private void ProcessInputStatus(Message msg) {
            Stored = false;
            NeedAppendMsgQueue = false;
            Unread = false;
        }

        private void ProcessOfflineFileMessage(Message msg) {
            // Body becomes display text built from the header fields, not the raw header.
            string content = GetOfflineFileContent(msg);

            Body = content;
            // This handler and ProcessWorkGroupAddFile are the only ones that set Stored and
            // Unread to true.
            Stored = true;
            NeedAppendMsgQueue = true;
            Unread = true;
        }

        private void ProcessChatImageMessage(Message msg) {
            // The image header value is queued for display but not stored or counted as unread.
            Body = MessageHeaderManager.GetHeaderValue(msg);
            Stored = false;
            NeedAppendMsgQueue = true;
            Unread = false;
        }

        private void ProcessFileCancelMessage(Message msg) {
            // Here Body holds the file session id that CancelFileFilckMsgNotify matches against
            // Sid.
            Body = MessageHeaderManager.GetHeaderValue(msg);
            Stored = false;
            NeedAppendMsgQueue = false;
            Unread = false;
            //取消文件闪动提醒。
            CancelFileFilckMsgNotify(Body);
        }

        private void ProcessWorkGroupAddFile(Message msg) {
            Body = MessageHeaderManager.GetHeaderValue(msg);
            Stored = true;
            NeedAppendMsgQueue = true;
            Unread = true;
        }

        private void ProcessWorkGroupAddMember(Message msg) {
            // The header lists Jids separated by ';'. Each one whose bare Jid resolves to a known
            // chatter is wrapped in a ChatGroupMember and added, and unknown Jids are skipped.
            IWorkGroup workGroup = WorkGroup.FindWorkGroup(msg.From.Bare);
            string jidStrings = MessageHeaderManager.GetHeaderValue(msg);
            string[] jidStrs = jidStrings.Split(';');
            if (jidStrs.Length > 0) {
                foreach (string jidStr in jidStrs) {
                    Jid jid = new Jid(jidStr);
                    IChatter member = Chatter.FindChatter(jid.Bare);
                    if (member != null) {
                        IChatGroupMember groupMember = new ChatGroupMember(member);
                        workGroup.Members.Add(groupMember);
                    }
                }
            }

            Stored = false;
            NeedAppendMsgQueue = false;
            Unread = false;
        }

        private void ProcessWorkGroupDelMember(Message msg) {
            IWorkGroup workGroup = WorkGroup.FindWorkGroup(msg.From.Bare);
            string jidStrings = MessageHeaderManager.GetHeaderValue(msg);
            string[] jidStrs = jidStrings.Split(';');

            if (jidStrs.Length > 0) {
                foreach (string jidStr in jidStrs) {
                    Jid jid = new Jid(jidStr);
                    // Jids with no matching member in the group are ignored.
                    IChatGroupMember member = workGroup.FindMember(jid);
                    if (member != null) {
                        workGroup.Members.Remove(member);
                    }
                }
            }
            Stored = false;
            NeedAppendMsgQueue = false;
            Unread = false;
        }

        private void ProcessWorkGroupNameChanged(Message msg) {
            IWorkGroup workGroup = WorkGroup.FindWorkGroup(msg.From.Bare);
            string values = MessageHeaderManager.GetHeaderValue(msg);
            // The header carries the name and introduction as "name;introduction", so "Team;Notes"
            // sets Name to "Team" and Introduction to "Notes".
            string[] valueArray = values.Split(';');
            if (valueArray.Length > 0) {
                workGroup.Name = valueArray[0];
                workGroup.Introduction = valueArray[1];
            }
            Stored = false;
            NeedAppendMsgQueue = false;
            Unread = false;
        }

        private void ProcessWorkGroupSubjectChanged(Message msg) {
            IWorkGroup workGroup = WorkGroup.FindWorkGroup(msg.From.Bare);
            // The new announcement comes from the message Subject, not from the header value.
            workGroup.Announcement = msg.Subject;
            Stored = false;
            NeedAppendMsgQueue = false;
            Unread = false;
        }

        private void ProcessOfflineFileCancel(Message msg) {
            // The cancel text is queued for display but is neither stored nor unread.
            Body = GetOfflineFileCanel(msg);
            Stored = false;
            NeedAppendMsgQueue = true;
            Unread = false;
        }

        /// <summary>
        /// 设置对应文件清况为取消。
        /// </summary>
        /// <param name="sid">文件ID。</param>
        private void CancelFileFilckMsgNotify(string sid) {
            // Searches only the session's unread queue for a ReceiveFileMessage whose Sid equals
            // sid. SingleOrDefault throws InvalidOperationException if more than one matches.
            var message = ChatSession.UnreadMessageQueue.OfType<ReceiveFileMessage>().SingleOrDefault(f => f.Sid == sid);
            if (message != null) {
                // The status is cast from the integer 4 for FileCancelMessage and from 1 for the
                // other type that reaches this method, OfflineFileCancel.
                message.Status = (FileTransferStatus)((CustomMessageType == CustomMsgType.FileCancelMessage) ? 4 : 1);
            }
        }

        #endregion

        #region 虚拟属性

        public override string Rtf {
            get {
                // Custom messages never provide RTF content.
                return null;
            }
        }

        /// <summary>
        /// 获取/设置自定义消息类型。
        /// </summary>
        public CustomMsgType CustomMessageType {
            get {
                return customMsgType;
            }
            set {
                customMsgType = value;
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 取得离线文件消息。
        /// </summary>
        /// <returns>离线文件消息。</returns>
        private string GetOfflineFileContent(Message message) {
            string content = MessageHeaderManager.GetHeaderValue(message);
            // The header is split into at least three fields. The first two fill the template's
            // placeholders, and the third is parsed by Convert.ToBoolean, which accepts only
            // "True" or "False" in any case.
            string[] contentArray = content.Split(';');

            bool isServerFile = Convert.ToBoolean(contentArray[2]);
            string messageShowContent = string.Empty;
            // "a.txt;1024;true" with OfflineFileAcceptSuccess uses MSG146. The same header with
            // WorkGroupAddOfflineFile, or any header with "false", uses MSG147.
            if (customMsgType == Daos.Local.CustomMsgType.OfflineFileAcceptSuccess && isServerFile) {
                // 离线上传
                messageShowContent = string.Format(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG146), contentArray[0], contentArray[1]);
            } else {
                // 在线离线 等待对方接收
                messageShowContent = string.Format(Resource.AppMessage.GetMessage(Resource.Properties.Resources.MSG147), contentArray[0], contentArray[1]);
            }

            return messageShowContent;
        }

        private string GetOfflineFileCanel(Message message) {
            string content = MessageHeaderManager.GetHeaderValue(message);
            string[] contentAry = content.Split(';');

            if (contentAry.Length > 0) {
                string fileName = contentAry[0];

                long fileSize;
                // A size that does not parse as a long becomes 0, so "doc.pdf;abc" is shown with a
                // zero size.
                if (!long.TryParse(contentAry[1], out fileSize)) {
                    fileSize = 0;
                }
                // StringUtils.HRSize turns the byte count into the size text placed in MSG243.
                string hrSize = StringUtils.HRSize(fileSize);

                return string.Format(AppMessage.GetMessage(Resource.Properties.Resources.MSG243), fileName, hrSize);
            } else {
                return string.Empty;
            }
        }

        #endregion
    }
}
