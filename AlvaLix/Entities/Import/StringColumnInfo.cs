/*
 * Converts a cell value into a string for a text import column.
 */
using System;
using AlvaLix.Common;

namespace AlvaLix.Entities.Import
{
    public class StringColumnInfo : ColumnInfo<string>
    {
        public StringColumnInfo(string name, bool isNecessary) : base(name, isNecessary) { }

        protected override string Cast(object value)
        {
            if (IsNecessary&&string.IsNullOrEmpty(value.ToString()))
            {
                // A required column with empty text is rejected by throwing a plain exception.
                throw new Exception();
            }
            return value.ToString();
        }
    }
}
