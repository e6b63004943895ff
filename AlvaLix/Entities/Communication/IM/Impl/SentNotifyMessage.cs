/*
 * Describes a notification that has already been sent: the inherited announcement data plus a
 * recipients string and a nullable scheduled send time, which may be left unset.
 */
using System;

namespace AlvaLix.Entities.Communication.IM.Impl {
    /// <summary>
    /// 已经发送的通知信息
    /// </summary>
    public class SentNotifyMessage : AlvaLix.Entities.Impl.Announcement,ISentNotifyMessage {
        #region ISentNotifyMessage 成员

        /// <summary>
        /// 通知接收人
        /// </summary>
        public string Recipients {
            get;
            set;
        }

        /// <summary>
        /// 预定发送时间
        /// </summary>
        public DateTime? ScheduledSentTime {
            get;
            set;
        }

        #endregion

        public SentNotifyMessage() {

        }
    }
}
