/*
 * Acts as a lazily created singleton that serves system-level XMPP queries and the locally stored
 * login accounts. After login, RequestServerArgs sends an asynchronous query, and its callback
 * fills the serverArgs field. The console, upgrade and template URL builders read ConsolePort from
 * that stored reply, so they need the reply to have arrived. Local accounts come from the per-user
 * subdirectories of the application data directory, read and written through LoginSetting, and the
 * account list is returned newest login first. GetServerTime makes a blocking time query and can
 * fall back to the local clock.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Setting;
using AlvaLix.Xmpp.Protocol.Iq.Sys;
using System.IO;
using AlvaLix.Util;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.client;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.iq.time;
using agsXMPP;
using agsXMPP.protocol.iq.version;

namespace AlvaLix.Services.Impl
{
    /// <summary>
    /// 系统管理
    /// </summary>
    class SystemManagerImpl : ManagerBase, ISystemManager
    {
        /// <summary>
        /// Backing field for Instance; it is created on first read, and every later read returns
        /// the same object.
        /// </summary>
        private static SystemManagerImpl instance;

        #region SystemManagerImpl 单例模式实现
        /// <summary>
        /// 单例实例
        /// </summary>
        public static SystemManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SystemManagerImpl();
                }
                return instance;
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private SystemManagerImpl()
        {
           
        }
        #endregion

        /// <summary>
        /// Set only by OnRequestServerArgsResult when a result reply arrives, and replaced by each
        /// later successful reply. Until then it holds its default value.
        /// </summary>
        private ServerArgs serverArgs;

        /// <summary>
        /// 获取服务器信息
        /// 由登陆后首次获取时进行该调用
        /// </summary>
        public void RequestServerArgs()
        {
            ServerArgsIq iq = new ServerArgsIq();
            iq.From = Connection.MyJID;
            iq.Type = agsXMPP.protocol.client.IqType.get;
            // The call returns at once. IqGrabber later passes the matching reply to
            // OnRequestServerArgsResult, with null as the callback state.
            Connection.IqGrabber.SendIq(iq, new IqCB(OnRequestServerArgsResult), null);
        }

        /// <summary>
        /// 获取服务器信息的回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="iq"></param>
        /// <param name="obj"></param>
        private void OnRequestServerArgsResult(object sender, agsXMPP.protocol.client.IQ iq, object obj)
        {
            // Error replies are ignored, so serverArgs keeps whatever value it had before.
            if (iq.Type == agsXMPP.protocol.client.IqType.result)
            {
                ServerArgsQuery query = (ServerArgsQuery)(iq.Query as ServerArgsQuery);
                agsXMPP.protocol.x.data.Data data = query.Data;
                serverArgs = new ServerArgs(data);
            }
        }

        /// <summary>
        /// 获取服务器信息
        /// </summary>
        public ServerArgs ServerArgs
        {
            get { return this.serverArgs; }
        }


        /// <summary>
        /// 发送系统信息
        /// </summary>
        /// <param name="subject">主题</param>
        /// <param name="body">内容</param>
        public void Send(string subject, string body, IqCB cb, object cbArgs)
        {
            SystemMsgIq iq = new SystemMsgIq();
            iq.Type = agsXMPP.protocol.client.IqType.set;
            iq.From = Connection.MyJID;

            // A submit-type data form carries the message as two fields, sm#subject and sm#body.
            agsXMPP.protocol.x.data.Data data = new agsXMPP.protocol.x.data.Data(agsXMPP.protocol.x.data.XDataFormType.submit);
            agsXMPP.protocol.x.data.Field field = data.AddField();
            field.Var = "sm#subject";
            field.SetValue(subject);

            field = data.AddField();
            field.Var = "sm#body";
            field.SetValue(body);

            iq.Query.Data = data;
            // With no callback the iq is sent and any reply goes unhandled. With a callback,
            // IqGrabber delivers the reply for this iq to cb together with cbArgs.
            if (cb == null)
            {
                Connection.Send(iq);
            }
            else
            {
                Connection.IqGrabber.SendIq(iq, cb, cbArgs);
            }
        } 

        // 以下为客户数据的维护支持

        /// <summary>
        /// 移除账户数据
        /// </summary>
        /// <param name="account">账户信息</param>
        public void RemoveAccount(LocalAccount account)
        {
            // Recursively deletes the user's whole data directory, so the account no longer
            // appears in GetAllLocalAccounts. A missing directory is left alone.
            string userName = account.UserName;
            string path = UserSettingBase.GetUserDataDirectoryPath(userName);
            DirectoryInfo directory = new DirectoryInfo(path);
            if (directory.Exists)
            {
                directory.Delete(true);
            }
        }

        /// <summary>
        /// 获取登录的账户列表
        /// </summary>
        /// <returns></returns>
        public List<LocalAccount> GetAllLocalAccounts()
        {
            DirectoryInfo appDirectoryInfo = new DirectoryInfo(InitialSettings.Instance.AppDataDirectory);

            // 目录不存在，直接返回
            if (!appDirectoryInfo.Exists)
            {
                // Returns null rather than an empty list when the data directory is missing, so
                // callers must handle both cases.
                return null;
            }

            List<LocalAccount> localAccounts = new List<LocalAccount>();

            foreach (DirectoryInfo di in appDirectoryInfo.GetDirectories())
            {
                // Each subdirectory name is taken as a user name.
                string userName = di.Name;
                LocalAccount la = GetLocalAccount(userName);
                // Subdirectories without an existing login setting are skipped.
                if (la != null)
                {
                    localAccounts.Add(la);
                }
            }

            // Sorts with CompareLoginTime, which puts the most recent login first.
            localAccounts.Sort(CompareLoginTime);

            return localAccounts;
        }

        /// <summary>
        /// 比较
        /// </summary>
        /// <param name="la"></param>
        /// <param name="lb"></param>
        /// <returns></returns>
        private int CompareLoginTime(LocalAccount la, LocalAccount lb)
        {
            // 按上次登录时间的逆序
            int result = la.LastLoginTime.CompareTo(lb.LastLoginTime);
            // Inverts the natural order. If la logged in later than lb, CompareTo gives a positive
            // value, this returns -1, and la sorts ahead of lb. Equal times return 0.
            if (result > 0)
            {
                return -1;
            }
            else if (result < 0)
            {
                return 1;
            }
            return result;
        }

        /// <summary>
        /// 获取某个账户的信息
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public LocalAccount GetLocalAccount(string userName)
        {
            LoginSetting setting = new LoginSetting(userName);

            // Returns null when no login setting exists for this user name.
            if (setting.Exists)
            {                
                string password = string.Empty;
                // The stored password is decrypted only when remembering is on. Otherwise the
                // account gets an empty string, whatever is stored.
                if (setting.IsRememberPassword)
                {
                    password = SymmetricMethod.Decrypto(setting.Password);
                }

                return new LocalAccount(userName) {
                    DbVersion = setting.DbVersion,
                    IsAutoLogin = setting.IsAutoLogin,
                    IsRememberPassword = setting.IsRememberPassword,
                    LastLoginTime = setting.LastLoginTime,
                    Nickname = setting.Nickname,
                    OnlineStatus = setting.OnlineStatus,
                    Password = password,
                    Server = setting.Server,
                    UserName = setting.UserName
                };
            }
            return null;
        }

        /// <summary>
        /// 保存登录信息
        /// </summary>
        /// <param name="localAccount"></param>
        public void SaveLoginInfo(LocalAccount localAccount)
        {
            string password = string.Empty;
            if (localAccount.IsRememberPassword)
            {
                // Only an encrypted form is kept. When remembering is off, the setting's password
                // is set to an empty string, which GetLocalAccount then hands back.
                password = SymmetricMethod.Encrypto(localAccount.Password);
            }

            // The user name goes in through the constructor, so it is not assigned again among the
            // fields below.
            LoginSetting setting = new LoginSetting(localAccount.UserName);           

            // 设置变量
            setting.DbVersion = localAccount.DbVersion;
            setting.IsAutoLogin = localAccount.IsAutoLogin;
            setting.IsRememberPassword = localAccount.IsRememberPassword;
            setting.LastLoginTime = localAccount.LastLoginTime;
            setting.Nickname = localAccount.Nickname;
            setting.OnlineStatus = localAccount.OnlineStatus;
            setting.Password = password;
            setting.Server = localAccount.Server;            
        }

        /// <summary>
        /// 行政版本升级URL
        /// </summary>
        /// <returns></returns>
        public string GetUpgradeURL()
        {
            try
            {
                // Any exception while building this URL is logged with an empty message and null
                // is returned. GetConsoleURL and GetTemplateURL let the same exceptions propagate.
                int port = serverArgs.ConsolePort;
                string path = DefaultSetting.UPGRADE_PATH;
                UriBuilder urlAddr = new UriBuilder("http", this.SessionManager.RelativeServer, port, path);
                return urlAddr.ToString();
            }
            catch (Exception e)
            {
                LogManager.AddError(string.Empty, e);
                return null;
            }
        }

        /// <summary>
        /// 行政版本的URL
        /// </summary>
        /// <returns></returns>
        public string GetConsoleURL()
        {
            // Uses the same host and port as the upgrade URL and differs only in the path.
            int port = serverArgs.ConsolePort;
            string path = DefaultSetting.CONSOLE_CONTEXT;
            UriBuilder url = new UriBuilder("http", SessionManager.RelativeServer, port, path);
            return url.ToString();
        }

        /// <summary>
        /// 模板系统版本URL
        /// </summary>
        /// <returns></returns>
        public string GetTemplateURL()
        {
            // Same construction again, with the template path.
            int port = serverArgs.ConsolePort;
            string path = DefaultSetting.TEMPLATE_PATH;
            UriBuilder url = new UriBuilder("http", SessionManager.RelativeServer, port, path);
            return url.ToString();
        }

        /// <summary>
        /// 从服务器获取当前时间，格式为标准的UTC时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetServerTime(bool localTimeOnFailure = true)
        {
            // DateTime.MinValue marks failure until a valid reply is parsed.
            DateTime result = DateTime.MinValue;

            TimeIq iq = new TimeIq(IqType.get);
            IQ response = null;
            try {
                // Blocks until the reply arrives. An IqError is caught, leaving the MinValue
                // marker in place.
                response = Connection.IqGrabber.SendIq(iq);
            } catch (Xmpp.Exceptions.IqError) {
                result = DateTime.MinValue;
            }

            if (response != null && response.Type == IqType.result)
            {
                // The reply's UTC string is parsed by agsXMPP's time helper into the returned
                // DateTime.
                string utcDateTimeString = (response.Query as Time).Utc;
                result = agsXMPP.Util.Time.Date(utcDateTimeString);
            }

            // 获取失败时为本地时间
            if (result == DateTime.MinValue && localTimeOnFailure)
            {
                // The fallback is DateTime.Now, which is local time, not the UTC time a successful
                // reply gives. With localTimeOnFailure false, callers get DateTime.MinValue and
                // must test for it.
                result = DateTime.Now;
            }

            return result;
        }
    }
}
