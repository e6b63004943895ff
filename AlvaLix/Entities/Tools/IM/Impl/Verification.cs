/*
 * Base for IM verification messages such as subscription replies. It holds the sender, reason,
 * time and a handling flag, and each subclass builds its notification text in GetNotifyTitle.
 */
using System;
using agsXMPP;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Tools.IM.Impl
{
    /// <summary>
    /// 验证信息基类
    /// </summary>
    public abstract class Verification : IVerification
    {
        public abstract String GetNotifyTitle();

        public DateTime? SendTime { get; set; }

        public String Reason { get; set; }


        public Jid SenderJid { get; set; }

        public String SenderName { get; set; }

        public long Id { get; set; }

        protected String SenderLabel
        {
            // Builds "Name(user)": SenderName "Ann" and user "ann01" give "Ann(ann01)". SenderJid
            // must be set.
            get { return SenderName + "(" + SenderJid.User + ")"; }
        }

        /// <summary>
        /// Calls GetNotifyTitle on every read.
        /// </summary>
        public String Title { get { return GetNotifyTitle(); } }
        /// <summary>
        /// 验证信息是否未被处理，防止同一时刻对同一验证信息重复处理
        /// </summary>
        public bool Untreated { get; set; }

        public IChatter Chatter { get; set; }
    }
}
