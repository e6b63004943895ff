/*
 * Mirrors the server's MeetingS record field for field. The MeetingS constructor reads fifteen
 * values in, and CopyTo writes the same fifteen back into an existing MeetingS. A field added to
 * one side must be added to both the constructor and CopyTo, or it is lost on a round trip.
 */
using System;
using AlvaLix.Enums;
using AlvaLix.Xmpp.Protocol.Iq.Video;

namespace AlvaLix.Entities.Tools.Video.Impl
{
    /// <summary>
    /// A video meeting as the server keeps it, one jabber:x:iq:meeting item; Serial is the
    /// server's key and is empty until the meeting is created.
    /// </summary>
    public class Meeting : IMeeting
    {
        /// <summary>
        /// Leaves strings null and dates at DateTime.MinValue until the caller fills them.
        /// </summary>
        public Meeting()
        {
        }

        public Meeting(MeetingS ms)
        {
            Serial = ms.Serial;
            Name = ms.Name;
            Title = ms.Title;
            StartDate = ms.StartDate;
            EndDate = ms.EndDate;
            Content = ms.Content;
            Compere = ms.Compere;
            Recorder = ms.Recorder;
            RemindTime = ms.RemindTime;
            CreateDate = ms.CreateDate;
            Created = ms.Created;
            Join = ms.Join;
            LoginUrl = ms.LoginUrl;
            ComperePassword = ms.ComperePassword;
            SmsToReceiverType = ms.SmsToReceiverType;
        }

        public string Serial { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Content { get; set; }

        public string Compere { get; set; }

        public string Recorder { get; set; }

        public int RemindTime { get; set; }

        public DateTime CreateDate { get; set; }

        public string Created { get; set; }

        public string Join { get; set; }

        public string LoginUrl { get; set; }

        public string ComperePassword { get; set; }

        public SMSReceiverType SmsToReceiverType { get; set; }

        /// <summary>
        /// Overwrites every field of the target, Serial included, so copying a meeting that is not
        /// yet created clears the target's Serial.
        /// </summary>
        public void CopyTo(MeetingS ms)
        {
            ms.Serial = Serial;
            ms.Name = Name;
            ms.Title = Title;
            ms.StartDate = StartDate;
            ms.EndDate = EndDate;
            ms.Content = Content;
            ms.Compere = Compere;
            ms.Recorder = Recorder;
            ms.RemindTime = RemindTime;
            ms.CreateDate = CreateDate;
            ms.Created = Created;
            ms.Join = Join;
            ms.LoginUrl = LoginUrl;
            ms.ComperePassword = ComperePassword;
            ms.SmsToReceiverType = SmsToReceiverType;
        }
    }
}
