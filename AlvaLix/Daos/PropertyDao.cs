/*
 * Keeps named string settings in the MyProperty table, keyed by Name. GetValue reads one setting,
 * and Save writes one, updating an existing row or inserting a new one.
 */
using System.Collections.Generic;
using System.Text;
using AlvaLix.Daos.Base;
using AlvaLix.Entities.Setting;
using AlvaLix.Entities.Setting.Impl;
using AlvaLix.Daos.Help;

namespace AlvaLix.Daos
{
    public class PropertyDao : AdoDaoBase<IProperty>
    {
        protected override string TableName
        {
            get { return "MyProperty"; }
        }

        protected override string[] DoGetColumnNames()
        {
            return new string[] { "Name", "PropValue" };
        }

        /// <summary>
        /// The key column is Name, which GetValue and Save pass to Find and Update.
        /// </summary>
        protected override string PrimaryKey
        {
            get { return "Name"; }
        }

        protected override void DoBuildInsert(IProperty entity, System.Collections.Generic.Dictionary<string, object> fields)
        {
            fields.Add("Name", entity.Name);
            fields.Add("PropValue", entity.PropValue);
        }

        /// <summary>
        /// The row has no numeric id, so the name is its identity.
        /// </summary>
        protected override IProperty DoBuildEntity(DbReaderHelper readerHelper)
        {
            IProperty entity = new Property();
            entity.Name = readerHelper.GetString("Name");
            entity.PropValue = readerHelper.GetString("PropValue");

            return entity;
        }

        public string GetValue(string name)
        {
            // Returns null both when no row exists and when the row's PropValue is NULL.
            IProperty prop = Find(name);
            if (prop != null)
            {
                return prop.PropValue;
            }

            return null;
        }

        public void Save(string name, string value)
        {
            // Update runs first. A result of zero is taken to mean no row has this name, and a new
            // property is created with the same value.
            int res = Update(name, "PropValue", value);
            if (res == 0)
            {
                IProperty prop = new Property();
                prop.Name = name;
                prop.PropValue = value;
                this.Create(prop);
            }
        }
    }
}
