using System;
using System.Data.Common;

namespace AlvaLix.Daos.Help
{
    public static class DbHelper
    {
        private static string connectionString;

        public static void CreateDB(string dbFileName)
        {
            System.Data.SQLite.SQLiteConnection.CreateFile(dbFileName);
        }

        

        /// <summary>
        /// This only stores the connection string. DB caches a DbUtility built from whatever string
        /// is set at its first use, so a later Init does not change an existing instance.
        /// </summary>
        public static void Init(string dbPath)
        {
            String connectstr = "Data Source="
                    + System.IO.Path.Combine(
                       dbPath
                       , AlvaLix.Setting.DefaultSetting.DB_NAME)
                       + "; Version=3";
            connectionString = connectstr;
        }

        private static DbUtility db;

        public static DbUtility DB
        {
            get 
            {
                // Created on first access and then reused for the whole process.
                if (db == null)
                {
                    db = new DbUtility(connectionString, DbProviderType.SQLite);
                }                
                return db; 
            }
        }
    }
}
