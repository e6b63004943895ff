using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using agsXMPP;
using AlvaLix.Common;
using AlvaLix.Entities.Help;
using AlvaLix.Forms;
using AlvaLix.Forms.Login;
using AlvaLix.Login;
using AlvaLix.Services;
using AlvaLix.Services.Sys.Deploy;
using AlvaLix.Setting;
using AlvaLix.Tools.VOIP;
using AlvaLix.Upgrade;
using AlvaLix.Xmpp;

namespace AlvaLix
{
    /// <summary>
    /// 程序入口：登录窗口 -> 连接服务器 -> 初始化 -> 主窗口；注销时以注销的帐号重新启动程序
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 等待服务器答复登录的时间（毫秒）
        /// </summary>
        public static int LoginTimeout = 30000;

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            LanguageManager.CurrentLanguage = new CultureInfo((int)InitialSettings.Instance.LanguageType);
            DeployManager.Check();
            ElementFactoryEx.Init();
            // An update found while the program last ran starts the updater, which restarts the program.
            if (new UpgradeManager().DoWork())
            {
                return;
            }

            // A restart after a log-off names the account that logged off: it is offered, not logged in again.
            LocalAccount account = null;
            if (args.Length > 0)
            {
                IsLogForm.LastLoginAccount = ManagerFacade.SystemManager.GetLocalAccount(args[0]);
            }
            else
            {
                List<LocalAccount> accounts = ManagerFacade.SystemManager.GetAllLocalAccounts();
                if (accounts != null && accounts.Count > 0 && accounts[0].IsAutoLogin)
                {
                    account = accounts[0];
                }
            }
            string error = null;
            do
            {
                if (account == null)
                {
                    account = ShowLoginForm(error);
                    if (account == null)
                    {
                        return;
                    }
                }
                error = Login(account);
                if (error != null)
                {
                    // The login form is shown again with the account that failed.
                    IsLogForm.LastLoginAccount = account;
                    account = null;
                }
            } while (error != null);

            MainForm mainForm = new MainForm();
            // The phone (hidden until used) registers now and follows my status.
            SIPForm2 phone = SIPForm2.Instance;
            ManagerFacade.InitializationManager.NotifyServerWhenLoaded();
            new UpgradeManager().DoWork(ManagerFacade.SystemManager.GetUpgradeURL());
            Application.Run(mainForm);
            ManagerFacade.SessionManager.Offline(OfflineCondition.ManMade);
            if (MainForm.mainFormCloseType == CloseType.OrderFormClose && IsLogForm.LastLoginAccount != null)
            {
                Process.Start(Assembly.GetExecutingAssembly().Location, "\"" + IsLogForm.LastLoginAccount.UserName + "\"");
            }
        }

        /// <summary>
        /// 显示登录窗口，上次登录失败的原因显示在窗口上；取消时返回 null
        /// </summary>
        private static LocalAccount ShowLoginForm(string error)
        {
            using (LoginForm form = new LoginForm())
            {
                if (error != null)
                {
                    form.Shown += delegate { MessageBoxHelper.ShowFailure(form, error); };
                }
                return form.ShowDialog() == DialogResult.OK ? form.CurrentAccount : null;
            }
        }

        /// <summary>
        /// 登录并初始化会话；成功返回 null，否则返回失败原因
        /// </summary>
        public static string Login(LocalAccount account)
        {
            if (LoginCheck.Check(account.UserName))
            {
                return "该帐号已在本机登录！";
            }
            SessionManager session = ManagerFacade.SessionManager;
            XmppClientConnection conn = session.XmppConnection;
            string error = null;
            ManualResetEvent answered = new ManualResetEvent(false);
            Action<string> answer = delegate(string text)
            {
                if (!answered.WaitOne(0))
                {
                    error = text;
                    answered.Set();
                }
            };
            ObjectHandler onLogin = delegate { answer(null); };
            XmppElementHandler onAuthError = delegate { answer("用户名或密码错误！"); };
            ErrorHandler onError = delegate(object sender, Exception ex) { answer("无法连接服务器：" + ex.Message); };
            OnDisconnectHandler onClose = delegate { answer("服务器断开了连接！"); };
            conn.OnLogin += onLogin;
            conn.OnAuthError += onAuthError;
            conn.OnError += onError;
            conn.OnSocketError += onError;
            conn.OnClose += onClose;
            try
            {
                session.Login(account, ApplicationInfo.ProductName, ApplicationInfo.ProductVersion.ToString());
                if (!answered.WaitOne(LoginTimeout))
                {
                    answer("连接服务器超时！");
                }
            }
            finally
            {
                conn.OnLogin -= onLogin;
                conn.OnAuthError -= onAuthError;
                conn.OnError -= onError;
                conn.OnSocketError -= onError;
                conn.OnClose -= onClose;
            }
            if (error != null)
            {
                conn.Close();
                return error;
            }
            account.LastLoginTime = DateTime.Now;
            ManagerFacade.SystemManager.SaveLoginInfo(account);
            LoginCheck.LogInfo(account.UserName);
            ManagerFacade.InitializationManager.Start(account, ApplicationInfo.ProductVersion.ToString());
            return null;
        }
    }
}
