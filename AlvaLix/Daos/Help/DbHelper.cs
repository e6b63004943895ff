/*
 * Keeps one process-wide SQLite connection string and builds the shared DbUtility from it on first
 * use after each Init.
 */
using System;
using System.Data.Common;

namespace AlvaLix.Daos.Help
{
    public static class DbHelper
    {
        private static string connectionString;

        public static void CreateDB(string dbFileName)
        {
            // Creates an empty SQLite database file at the given path.
            System.Data.SQLite.SQLiteConnection.CreateFile(dbFileName);
        }

        

        /// <summary>
        /// Stores the connection string; DB builds its DbUtility anew at its next use.
        /// </summary>
        public static void Init(string dbPath)
        {
            // The file named by DefaultSetting.DB_NAME is joined onto dbPath, giving "Data
            // Source=<joined path>; Version=3".
            String connectstr = "Data Source="
                    + System.IO.Path.Combine(
                       dbPath
                       , AlvaLix.Setting.DefaultSetting.DB_NAME)
                       + "; Version=3";
            connectionString = connectstr;
            db = null;
        }

        private static DbUtility db;

        public static DbUtility DB
        {
            get 
            {
                if (db == null)
                {
                    db = new DbUtility(connectionString, DbProviderType.SQLite);
                }                
                return db; 
            }
        }
    }
}
