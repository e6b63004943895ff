/*
 * Announcement as sent: the recipients are held as one string, and an optional scheduled send time
 * is null when none is set.
 */
using System;
using agsXMPP;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Communication.IM
{
    public interface ISentNotifyMessage : IAnnouncement
    {
        String Recipients { get; set; }

        DateTime? ScheduledSentTime { get; set; }

    }
}
