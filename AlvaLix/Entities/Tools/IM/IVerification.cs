/*
 * A local verification request that can be notified: it holds the sender's XMPP Jid and name, a
 * reason, a send time and a chatter.
 */
using System;
using agsXMPP;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Tools.IM
{
    public interface IVerification : IStandardLocalEntity, INotifiable
    {
        /// <summary>
        /// Nullable, so a request may have no send time.
        /// </summary>
        DateTime? SendTime { get; set; }

        string Reason { get; set; }

        Jid SenderJid { get; set; }

        string SenderName { get; set; }

        /// <summary>
        /// Read-only, unlike the other text fields here.
        /// </summary>
        string Title { get; }

        bool Untreated { get; set; }

        IChatter Chatter { get; set; }
    }
}
