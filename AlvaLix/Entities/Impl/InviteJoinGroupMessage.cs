/*
 * Request message that invites a user into a work group. It holds the group's Jid, treats the
 * sender as the inviter, and takes its notification title from a localized resource.
 */
using System.Globalization;
using System.Text;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Entities.Tools.IM.Impl;
using agsXMPP;
using AlvaLix.Resource.Properties;
using AlvaLix.Common;

namespace AlvaLix.Entities.Impl
{
    public class InviteJoinGroupMessage : RequestMessage, IInviteJoinGroupMessage
    {
        public InviteJoinGroupMessage()
        {
        }

        /// <summary>
        /// The inviter is stored as SenderJid, so Invitor and SenderJid always read the same value.
        /// </summary>
        public InviteJoinGroupMessage(Jid workGroupJid, Jid invitorJid, string reason)
        {
            GroupJid = workGroupJid;
            SenderJid = invitorJid;
            Reason = reason;
        }

        public Jid GroupJid {
            get;
            set;
        }

        public Jid Invitor
        {
            get { return SenderJid; }
            set { SenderJid = value; }
        }

        public override string GetNotifyTitle()
        {
            // Looks up MSG249 for the culture named by LanguageManager.CurrentLanguageName, not
            // the thread's current culture.
            return Resources.ResourceManager.GetString("MSG249", new CultureInfo(LanguageManager.CurrentLanguageName));
        } 
    }
}
