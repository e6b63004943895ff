/*
 * Reads typed, nullable values from a data reader by column name, translating each name to the
 * position it had in the array given to the constructor. ColumnNames joins that same array, so a
 * query that selects those columns in that order lines up with the lookups. The reader is assigned
 * later through Reader and must be set before any Get call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;

namespace AlvaLix.Daos.Help
{
    public class DbReaderHelper
    {
        private Dictionary<string, int> columnNameDict;
        private string[] columnNameArray;
        private DbDataReader reader;

        public System.Data.Common.DbDataReader Reader
        {
            set { reader = value; }
        }

        /// <summary>
        /// Each name maps to its array index. Names must be unique, because Dictionary.Add throws
        /// on a duplicate.
        /// </summary>
        public DbReaderHelper(string[] columnNameArray)
        {
            this.columnNameArray = columnNameArray;
            columnNameDict = new Dictionary<string, int>(columnNameArray.Length);
            for (int i = 0; i < columnNameArray.Length; i++)
            {
                columnNameDict.Add(columnNameArray[i], i);
            }
        }

        public string ColumnNames
        {
            get
            {
                // For example, {"Name","PropValue"} gives "Name,PropValue".
                return string.Join(",", columnNameArray);
            }
        }

        public string GetString(string colName)
        {
            // An unknown column name throws KeyNotFoundException from the dictionary. A SQL NULL
            // returns null instead of throwing.
            int i = columnNameDict[colName];
            if (reader.IsDBNull(i))
            {
                return null;
            }
            return reader.GetString(columnNameDict[colName]);
        }

        public DateTime? GetDateTime(string colName)
        {
            int i = columnNameDict[colName];
            if (reader.IsDBNull(i))
            {
                return null;
            }
            return reader.GetDateTime(columnNameDict[colName]);
        }

        public int? GetInt32(string colName)
        {
            int i = columnNameDict[colName];
            if (reader.IsDBNull(i))
            {
                return null;
            }
            return (int?)reader.GetInt32(columnNameDict[colName]);
        }

        public long? GetInt64(string colName)
        {
            int i = columnNameDict[colName];
            if (reader.IsDBNull(i))
            {
                return null;
            }
            return reader.GetInt64(columnNameDict[colName]);
        }

        public bool? GetBoolean(string colName)
        {
            int i = columnNameDict[colName];
            if (reader.IsDBNull(i))
            {
                return null;
            }
            return reader.GetBoolean(columnNameDict[colName]);
        }

        public float? GetFloat(string colName)
        {
            int i = columnNameDict[colName];
            if (reader.IsDBNull(i))
            {
                return null;
            }
            return reader.GetFloat(columnNameDict[colName]);
        }

        /// <summary>
        /// Unlike the other getters, this one returns default(T), the enum value zero, for NULL
        /// instead of null.
        /// </summary>
        public T GetEnum<T>(string colName)
        {
            int i = columnNameDict[colName];
            if (reader.IsDBNull(i))
            {
                return default(T);
            }
            // The column must hold an integer. Parsing its numeric string also accepts values with
            // no named member, so 7 becomes (T)7.
            int enumInt32Value = reader.GetInt32(columnNameDict[colName]);
            return (T)Enum.Parse(typeof(T), enumInt32Value.ToString());
        }
    }
}
