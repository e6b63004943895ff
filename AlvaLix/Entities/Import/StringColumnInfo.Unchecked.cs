/*
 * Reads a cell as text and keeps null as null; a database null cell becomes an empty string
 * through DBNull's ToString.
 */
using System;

namespace AlvaLix.Entities.Import
{
    public class StringColumnInfo : ColumnInfo<string>
    {
        public StringColumnInfo(String name,bool isNecessary) : base(name,isNecessary)
        {
        }

        protected override String Cast(object value)
        {
            return ( null == value ? null : value.ToString() );
        }
    }
}
