/*
 * Converts a cell value into a DateTime for a date import column.
 */
using System;
using AlvaLix.Common;

namespace AlvaLix.Entities.Import
{
    public class DateTimeColumnInfo : ColumnInfo<DateTime>
    {
        public DateTimeColumnInfo(string name, bool isNecessary) : base(name, isNecessary) { }

        protected override DateTime Cast(object value)
        {
            if(IsNecessary)
            {
                // Required columns parse directly, so empty or malformed text makes DateTime.Parse
                // throw.
                return DateTime.Parse(value.ToString());
            }
            if(string.IsNullOrEmpty(value.ToString()))
            {
                // Optional columns left empty default to today's date.
                return DateTime.Today;
            }

            return DateTime.Parse(value.ToString());
        }

    }
}
