/*
 * Stores announcements in the Announcement table and reads them back as Announcement objects.
 * Inserts fill a missing publish time with the current local time, store the content format as its
 * enum name, and copy the generated key onto the entity. Reads parse that name back into
 * ContentFormatType, so both directions must keep to the name form.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AlvaLix.Daos.Base;
using AlvaLix.Daos;
using AlvaLix.Daos.Help;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Communication.IM;
using AlvaLix.Enums;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Daos.Local
{
    public class AnnouncementDao : AdoDaoBase<IAnnouncement>
    {
        protected override string TableName
        {
            get { return "Announcement"; }
        }

        protected override string[] DoGetColumnNames()
        {
            return new string[] {
                "Id","Source","Content","ContentFormat","PublishedTime","Signature",
                "Title","Unread"
            };
        }

        public override void Create(IAnnouncement entity)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            DoBuildInsert(entity, fields);
            long key;
            this.DbUtility.Insert(TableName, fields, out key);
            entity.Id = key;
        }

        protected override void DoBuildInsert(IAnnouncement entity, Dictionary<string, object> fields)
        {
            // The id entry is null, so the key used afterwards is the one Insert reports back
            // through its out parameter.
            fields.Add("id", null);
            DateTime now = DateTime.Now;
            // The default is set on the entity itself, so the caller's object shows the same time
            // that was stored.
            if (!entity.PublishedTime.HasValue)
            {
                entity.PublishedTime = now;
            }
            fields.Add("PublishedTime", entity.PublishedTime);
            fields.Add("Signature", entity.Signature);
            fields.Add("Unread", entity.Unread);
            fields.Add("Title", entity.Title);
            fields.Add("Content", entity.Content);
            // The format is saved under its member name rather than its number; BuildEntity's
            // Enum.Parse relies on this.
            string contentFormat = Enum.GetName(typeof(ContentFormatType), entity.ContentFormat);
            fields.Add("ContentFormat", contentFormat);
            fields.Add("Source", entity.Source);
        }
        /// <summary>
        /// Fills a caller-supplied Announcement, so DoBuildEntity only has to choose the concrete
        /// type.
        /// </summary>
        private IAnnouncement BuildEntity(Announcement entity, DbReaderHelper readerHelper)
        {
            // Calling .Value throws if Id is NULL; there is no zero fallback here.
            entity.Id = readerHelper.GetInt64("Id").Value;
            entity.Title = readerHelper.GetString("Title") ?? string.Empty;
            entity.Content = readerHelper.GetString("Content");
            string fmt = readerHelper.GetString("ContentFormat");
            // A NULL ContentFormat passes null to Enum.Parse, which throws, and a name that is not
            // a member throws too.
            entity.ContentFormat = (ContentFormatType)Enum.Parse(typeof(ContentFormatType), fmt);
            entity.Signature = readerHelper.GetString("Signature");
            entity.PublishedTime = readerHelper.GetDateTime("PublishedTime");
            entity.Source = readerHelper.GetString("Source");
            // A NULL Unread is read as false.
            entity.Unread = readerHelper.GetBoolean("Unread") ?? false;
            return entity;
        }

        protected override IAnnouncement DoBuildEntity(DbReaderHelper readerHelper)
        {
            return BuildEntity(new Announcement(), readerHelper);
        }
    }
}
