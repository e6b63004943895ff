/*
 * Concrete received announcement that adds only the Unread flag; its backing field starts true, so
 * every new instance counts as unread until cleared.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Impl;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Communication.IM.Impl
{
    public class ReceivedNotifyMessage : Announcement, IReceivedNotifyMessage
    {
        public bool Unread { get { return unread; } set { unread = value; } }

        private bool unread = true;
    }
}
