/*
 * Brings up the client session in a fixed order. Start starts the contact and chat managers and
 * prepares the per-user local database. It then loads unread messages and sends requests for
 * permissions, profile, vcard, structure, work groups, friends, server arguments and SIP accounts
 * before publishing the user's presence. NotifyServerWhenLoaded is separate and sends a single
 * ClientLoadedIQ. The class is a lazily created singleton with a private constructor.
 */
using System.IO;
using agsXMPP.Xml.Dom;
using AlvaLix.Daos.Help;
using AlvaLix.Services.Communication;
using AlvaLix.Services.Log;
using AlvaLix.Services.Sys.Deploy;
using AlvaLix.Setting;
using AlvaLix.Xmpp.Protocol.Iq.Load;

namespace AlvaLix.Services.Impl
{
    class InitializationManagerImpl : ManagerBase, IInitializationManager
    {
        private static InitializationManagerImpl instance;

        public static InitializationManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new InitializationManagerImpl();
                }
                return instance;
            }
        }

        private InitializationManagerImpl()
        { 
        }

        
        /// <summary>
        /// InitDb runs before the unread-message load and every later step, so the per-user
        /// directory, database and tables already exist when those steps run.
        /// </summary>
        public void Start(LocalAccount account, string version)
        {
            // Manager 启动
            ManagerFacade.ContactManager.Start();
            ManagerFacade.ChatManager.Start();
            // 初始化数据文件
            InitDb(account, version);
            // 从数据库中加载未读消息
            LogManagerFacade.ChatLogManager.LoadUnreadChatMessage();
            // 请求服务功能授权
            ManagerFacade.PermissionManager.RequestFunctionAllowAccess();
            // 获取我的详细信息
            ManagerFacade.MyProfileManager.RequestMySelfInfo();
            // 获取vcard信息
            ManagerFacade.MyProfileManager.RequestVcard();
            // 获取结构信息
            ManagerFacade.StructureManager.RequestStructure();
            //获取工作组
            ManagerFacade.WorkGroupManager.RequestWorkGroups();
            //获取好友
            ManagerFacade.FriendManager.RequestFriends();
            // 加载myContactBook
            ContactToolsFacade.Init();
            // 请求服务器参数
            ManagerFacade.SystemManager.RequestServerArgs();
            // 获取坐席信息
            ManagerFacade.VoipManager.RequestSipAccounts();
            // 连上服务器后设置在线效果
            ManagerFacade.SessionManager.SendMyPresence(this.SessionManager.Myself.OnlineState, false);
        }

        public void NotifyServerWhenLoaded()
        {
            // Only sends the IQ; no reply is awaited here.
            Connection.Send(new ClientLoadedIQ());
        }


        private void InitDb(LocalAccount account, string version)
        {
            // The database lives under the signed-in user's own directory, which is created if
            // missing. DirectoryInfo.Create also creates any missing parent folders.
            string userNamePath = this.SessionManager.Myself.DirectoryPath;
            
            DirectoryInfo userNamePathInfo = new DirectoryInfo(userNamePath);
            if (!userNamePathInfo.Exists) 
            {
                userNamePathInfo.Create();
            }
            // 初始化本地数据库
            DbHelper.Init(userNamePath);

            // 初始化本地数据库表
            DbInstaller dbInstaller = new DbInstaller(account.UserName);
            // Tables are installed after DbHelper.Init has been pointed at this user's path.
            dbInstaller.Install();
        }
    }
}
