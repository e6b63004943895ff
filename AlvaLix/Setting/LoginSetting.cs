/*
 * Keeps one account's login preferences in a user.ini file under that account's data directory,
 * all in a section named "account". Each property reads or writes its key through ConfigManager on
 * every access, and this class caches no values.
 */
using System;
using AlvaLix.Entities;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 用户登录配置
    /// </summary>
    public class LoginSetting : UserSettingBase
    {
        private static readonly String S_ACCOUNT = "account";

        /// <summary>
        /// The account name decides the per-user directory and also becomes UserName.
        /// </summary>
        public LoginSetting(string account)
            : base(account, "user.ini")
        {
        }

        public String Server
        {
            get { return this.ConfigManager.GetItem(S_ACCOUNT, "server"); }
            set { this.ConfigManager.SetItem(S_ACCOUNT, "server", value); }
        }

        public String DbVersion
        {
            get { return this.ConfigManager.GetItem(S_ACCOUNT, "dbVersion"); }
            set { this.ConfigManager.SetItem(S_ACCOUNT, "dbVersion", value); }
        }

        public String Nickname
        {
            get { return this.ConfigManager.GetItem(S_ACCOUNT, "nickname"); }
            set { this.ConfigManager.SetItem(S_ACCOUNT, "nickname", value); }
        }

        public String Password
        {
            get { return this.ConfigManager.GetItem(S_ACCOUNT, "password"); }
            set { this.ConfigManager.SetItem(S_ACCOUNT, "password", value); }
        }

        public bool IsRememberPassword
        {
            // A missing key reads as false; the same holds for autoLogin below.
            get { return this.ConfigManager.GetItem(S_ACCOUNT, "rememberPassword", false); }
            set { this.ConfigManager.SetItem(S_ACCOUNT, "rememberPassword", value); }
        }

        public bool IsAutoLogin
        {
            get { return this.ConfigManager.GetItem(S_ACCOUNT, "autoLogin", false); }
            set { this.ConfigManager.SetItem(S_ACCOUNT, "autoLogin", value); }
        }

        public DateTime LastLoginTime
        {
            // A missing key reads as DateTime.MinValue, which callers can test for.
            get { return this.ConfigManager.GetItem(S_ACCOUNT, "lastLoginTime", DateTime.MinValue); }
            set { this.ConfigManager.SetItem(S_ACCOUNT, "lastLoginTime", value); }
        }

        public OnlineStatus OnlineStatus
        {
            // Uses the generic overload for the enum value; a missing key gives Online.
            get { return this.ConfigManager.GetItem<OnlineStatus>(S_ACCOUNT, "onlineStatus", OnlineStatus.Online); }
            set { this.ConfigManager.SetItem<OnlineStatus>(S_ACCOUNT, "onlineStatus", value); }
        }
    }
}
