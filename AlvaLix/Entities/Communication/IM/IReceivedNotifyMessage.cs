/*
 * Announcement as received; it redeclares Unread, which hides the inherited member of the same
 * name.
 */
namespace AlvaLix.Entities.Communication.IM
{
    public interface IReceivedNotifyMessage : IAnnouncement
    {
        /// <summary>
        /// 未读
        /// </summary>
        bool Unread { get; set; }
    }
}
