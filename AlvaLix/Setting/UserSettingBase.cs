/*
 * Base for per-account INI files, which are stored at AppDataDirectory/account/fileName; the
 * account name is kept as UserName.
 */
using System;
using System.IO;
using AlvaLix.Util;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 用户配置文件读写
    /// </summary>
    public abstract class UserSettingBase : IniSettingBase
    {
        private String userName;
        public UserSettingBase(string account, String fileName)
            : base(Path.Combine(GetUserDataDirectoryPath(account), fileName))
        {
            this.userName = account;
        }

        public String UserName
        {
            get { return this.userName; }
        }

        public static String GetUserDataDirectoryPath(String userName)
        {
            return Path.Combine(InitialSettings.Instance.AppDataDirectory, userName);
        }
    }
}
