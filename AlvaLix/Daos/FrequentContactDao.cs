/*
 * Maps frequent contacts to the FrequentContact table. Inserts write the name, key and type and
 * copy the generated key back onto the entity. Reads turn each row into a FrequentContact, using
 * zero or empty-string defaults when a column is NULL.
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


namespace AlvaLix.Daos
{
    public class FrequentContactDao : AdoDaoBase<FrequentContact>
    {
        protected override string TableName
        {
            get { return "FrequentContact"; }
        }

        /// <summary>
        /// DoBuildEntity reads every one of these names through the reader helper, so a name
        /// dropped here breaks the read path.
        /// </summary>
        protected override string[] DoGetColumnNames()
        {
            return new string[] {
                "Id","Name","Key","Type"
            };
        }

        public override void Create(FrequentContact entity)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            this.DoBuildInsert(entity, fields);
            // Id is left out of the insert fields, and the key that Insert reports back becomes
            // the entity's Id, so the caller's object matches the stored row.
            long key;
            this.DbUtility.Insert(TableName, fields, out key);
            entity.Id = key;
        }

        protected override void DoBuildInsert(FrequentContact entity, Dictionary<string, object> fields)
        {
            fields.Add("Name", entity.Name);
            fields.Add("Key", entity.Key);
            fields.Add("Type", entity.Type);
        }

        protected override FrequentContact DoBuildEntity(DbReaderHelper readerHelper)
        {
            FrequentContact entity = new FrequentContact();

            // A NULL Id becomes 0, and a NULL Name or Key becomes an empty string, so callers
            // never see null for these.
            entity.Id = readerHelper.GetInt64("Id") ?? 0;
            entity.Name = readerHelper.GetString("Name") ?? string.Empty;
            entity.Key = readerHelper.GetString("Key") ?? string.Empty;
            // A NULL Type yields default(ContactType), the member with value zero, through
            // GetEnum.
            entity.Type = readerHelper.GetEnum<ContactType>("Type");

            return entity;
        }

    }

}
