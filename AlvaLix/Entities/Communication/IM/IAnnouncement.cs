/*
 * Announcement record: a locally stored entity with a numeric Id that can also be notified. It
 * holds a title, content and its ContentFormat, an optional publish time, source, signature and an
 * unread flag.
 */
using System;
using agsXMPP;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Communication.IM {
    public interface IAnnouncement:IStandardLocalEntity, INotifiable {
        string Title { get; set; }

        string Content { get; set; }

        DateTime? PublishedTime { get; set; }

        string Source { get; set; }

        string Signature { get; set; }

        ContentFormatType ContentFormat { get; set; }

        /// <summary>
        /// 未读
        /// </summary>
        bool Unread { get; set; }
    }

}
