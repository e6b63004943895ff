using System;
using System.Data;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Entities.Import
{
    public abstract class ColumnInfo<T> : IColumnInfo
    {
        private String name;
        private bool isNecessary;
        
        public ColumnInfo(String name, bool isNecessary)
        {
            this.name = name;
            this.isNecessary = isNecessary;
        }

        protected abstract T Cast(object value);

        /// <summary>
        /// On failure returns default(T) and writes a column-named message into errMsg. errMsg is
        /// left untouched on success.
        /// </summary>
        public T GetValue(ref String errMsg)
        {
            T result = default(T);
            try
            {
                // CurrentRow must be set first. A missing optional column reads as an empty cell; a missing
                // required column or a failed cast both end up in the catch.
                if (!this.isNecessary && !this.CurrentRow.Table.Columns.Contains(name))
                    return this.Cast(String.Empty);
                Object value = this.CurrentRow[name];
                result = this.Cast(value);
            }
            catch (Exception)
            {
                errMsg = String.Format(Resources.MSG226,name);
            }
            return result;
        }

        public String Name
        {
            get { return name; }
        }

        public bool IsNecessary
        {
            get { return isNecessary; }
        }

        public DataRow CurrentRow { get; set; }
    }
}
