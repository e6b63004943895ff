/*
 * Exposes the database version as an integer stored as a string under the DbVersion key through a
 * shared static PropertyDao.
 */
using System;
using AlvaLix.Daos;
using AlvaLix.Util;

namespace AlvaLix.Services.Sys
{
    public static class PropertyManager
    {
        static PropertyDao dao = new PropertyDao();

        public static int DbVersion
        {
            get 
            {
                // A missing or empty value reads as 0 silently, and a parse or DAO failure reads
                // as 0 with a logged warning; to InstallerBase, 0 means every numbered upgrade is
                // still pending.
                try
                {
                    string s = dao.GetValue("DbVersion");
                    if (string.IsNullOrEmpty(s)) return 0;
                    return int.Parse(s);
                }
                catch (Exception ex)
                {
                    LogManager.AddWarn(ex.Message);
                    return 0;
                }
            }
            set
            {
                dao.Save("DbVersion", value.ToString());
            }
        }
    }
}
