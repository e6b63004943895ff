/*
 * Saved login account settings: user name, server, password, the remember-password and auto-login
 * flags, last login time, online status, database version and a display nickname. Only the user
 * name is set at construction; everything else keeps its default until assigned.
 */
using System;
using AlvaLix.Entities;

namespace AlvaLix.Setting
{
    public class LocalAccount
    {
        private string userName;

        private string dbVersion;
        /// <summary>
        /// 设置或获取数据库版本
        /// </summary>
        public string DbVersion
        {
            get { return dbVersion; }
            set { dbVersion = value; }
        }


        public LocalAccount(string userName)
        {
            this.userName = userName;
        }

        /// <summary>
        /// 设置或获取登录用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string Server
        {
            get;
            set;
        }


        private string nickname;

        /// <summary>
        /// 设置或获取昵称
        /// </summary>
        public string Nickname
        {
            // Falls back to UserName while no nickname is set: with user name "user01" and
            // nickname null it returns "user01". An empty string is not null, so after setting ""
            // the getter returns "" rather than the user name.
            get
            {
                if (nickname == null)
                {
                    return this.UserName;
                }
                else
                {
                    return nickname;
                }
            }
            // Setting null brings back the fallback to UserName.
            set { nickname = value; }
        }

        /// <summary>
        /// 设置或获取登录密码
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// 设置或获取是否记住密码
        /// </summary>
        public bool IsRememberPassword
        {
            get;
            set;
        }

        /// <summary>
        /// 设置或获取是否自动登录
        /// </summary>
        public bool IsAutoLogin
        {
            get;
            set;
        }

        /// <summary>
        /// 设置或获取最后一次登录时间
        /// </summary>
        public DateTime LastLoginTime
        {
            // Holds DateTime.MinValue until it is assigned.
            get;
            set;
        }

        public OnlineStatus OnlineStatus { get; set; }
    }
}
