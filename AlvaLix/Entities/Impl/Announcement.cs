using System;
using AlvaLix.Common;

namespace AlvaLix.Entities.Impl {

    /// <summary>
    /// 公告
    /// </summary>
    public class Announcement : AlvaLix.Entities.Communication.IM.IAnnouncement
    {

        #region IAnnouncement 成员

        public long Id
        {
            get;
            set;
        }

        public Announcement()
        {
        }

        /// <summary>
        /// Builds an announcement from a message, with the subject as title and the body as
        /// content. The other fields keep their defaults, so Unread is false.
        /// </summary>
        public Announcement(agsXMPP.protocol.client.Message msg)
        {
            this.Title = msg.Subject;
            this.Content = msg.Body;
        }

        /// <summary>
        /// The title text comes from the resource table in the current UI language, not from the
        /// announcement itself.
        /// </summary>
        public string GetNotifyTitle()
        {
            return AlvaLix.Resource.Properties.Resources.ResourceManager.GetString("MSG248", new System.Globalization.CultureInfo(LanguageManager.CurrentLanguageName));
        }

        public string Title
        {
            get;
            set;
        }

        public string Content
        {
            get;
            set;
        }

        public DateTime? PublishedTime
        {
            get;
            set;
        }

        public string Signature
        {
            get;
            set;
        }

        public string Source
        {
            get;
            set;
        }

        public Enums.ContentFormatType ContentFormat
        {
            get;
            set;
        }

        public bool Unread
        {
            get;
            set;
        }
        #endregion
    }
}
