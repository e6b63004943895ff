using System;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Import
{
    public class SexColumnInfo : ColumnInfo<Sex>
    {
        public SexColumnInfo(String name, bool isNecessary) : base(name, isNecessary) { }

        /// <summary>
        /// An empty value in an optional column becomes Sex.Male. A required column always parses,
        /// and throws on empty or unknown text.
        /// </summary>
        protected override Sex Cast(object value)
        {
            if (this.IsNecessary)
            {
                return (Sex)Enum.Parse(typeof(Sex), value.ToString());
            }
            if (String.IsNullOrEmpty(value.ToString()))
            {
                return Sex.Male;
            }
            return (Sex)Enum.Parse(typeof(Sex), value.ToString());
        }
    }
}
