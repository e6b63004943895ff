/*
 * Meeting data: schedule, roles, links, a password, an SMS receiver type and a copy into a video
 * protocol object.
 */
using System;
using AlvaLix.Enums;
using AlvaLix.Xmpp.Protocol.Iq.Video;

namespace AlvaLix.Entities.Tools.Video
{
    public interface IMeeting
    {
        string Serial { get; set; }

        string Name { get; set; }

        string Title { get; set; }

        /// <summary>
        /// StartDate and EndDate are non-nullable, so every meeting carries both.
        /// </summary>
        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        string Content { get; set; }

        string Compere { get; set; }

        string Recorder { get; set; }

        int RemindTime { get; set; }

        DateTime CreateDate { get; set; }

        string Created { get; set; }

        string Join { get; set; }

        string LoginUrl { get; set; }

        string ComperePassword { get; set; }

        SMSReceiverType SmsToReceiverType { get; set; }

        /// <summary>
        /// Writes this meeting's data into a MeetingS, a type from the XMPP video IQ protocol
        /// namespace.
        /// </summary>
        void CopyTo(MeetingS ms);
    }
}
