/*
 * Maps recent contacts to the RecentContact table, reading each column with a fallback so null
 * columns still give a usable entity.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AlvaLix.Daos.Base;
using AlvaLix.Entities.Impl;
using AlvaLix.Daos.Help;
using AlvaLix.Entities.Help;

namespace AlvaLix.Daos
{
    public class RecentContactDao : AdoDaoBase<RecentContact>
    {
        protected override string TableName
        {
            get { return "RecentContact"; }
        }

        protected override string[] DoGetColumnNames()
        {
            // Id is listed for reading only; DoBuildInsert leaves it out.
            return new String[] {"Id", "Name", "Key", "Type", "LastContactTime" };
        }

        /// <summary>
        /// The key produced by the insert is written back into entity.Id, so the entity can be
        /// saved or removed by id afterward.
        /// </summary>
        public override void Create(RecentContact entity)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            this.DoBuildInsert(entity, fields);
            long key;
            this.DbUtility.Insert(TableName, fields, out key);
            entity.Id = key;
        }

        protected override void DoBuildInsert(RecentContact entity, Dictionary<string, object> fields)
        {
            fields.Add("Name", entity.Name);
            fields.Add("Key", entity.Key);
            fields.Add("Type", entity.Type);
            fields.Add("LastContactTime", entity.LastContactTime);
        }

        /// <summary>
        /// Null values become 0, empty strings or the current local time; Type has no fallback and
        /// is taken as GetEnum returns it.
        /// </summary>
        protected override RecentContact DoBuildEntity(DbReaderHelper readerHelper)
        {
            RecentContact entity = new RecentContact();
            entity.Id = readerHelper.GetInt64("Id") ?? 0;
            entity.Name = readerHelper.GetString("Name") ?? string.Empty;
            entity.Key = readerHelper.GetString("Key") ?? string.Empty;
            entity.Type = readerHelper.GetEnum<ContactType>("Type");
            entity.LastContactTime = readerHelper.GetDateTime("LastContactTime") ?? DateTime.Now;
            return entity;
        }
    }
}
