/*
 * Declares meeting management with an event for newly occurring meetings.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Entities.Tools.Video.Impl;
    using AlvaLix.Services.Tools.Video;
    using System;
    using System.Collections.Generic;

    public interface IMeetingManager
    {
        event EventHandler<MeetingEventArgs> NewMeetingsOccurred;

        /// <summary>
        /// Returns a Meeting, whereas ModifyMeeting and DeleteMeeting return only a bool.
        /// </summary>
        Meeting CreateMeeting(Meeting meeting);

        bool ModifyMeeting(Meeting meeting);

        bool DeleteMeeting(Meeting meeting);

        List<Meeting> GetMeetings();
    }
}
