/*
 * Static entry point to the application's service managers; each property returns the Instance of
 * its implementation class on every read. Callers reach each manager through this facade instead
 * of holding their own references. SessionManager is exposed as its concrete class, and the others
 * are exposed through interfaces.
 */
using AlvaLix.Entities;
using AlvaLix.Services.Impl;

namespace AlvaLix.Services
{
    public static class ManagerFacade
    {
        public static SessionManager SessionManager
        {
            get
            {
                // Returns the concrete SessionManager, whose Myself and Server XmppMessageQueue
                // reads while it handles messages.
                return SessionManager.Instance;
            }
        }

        public static IContactManager ContactManager
        {
            get
            {
                // CallObject uses this manager to look up the contact for a dialed number, passing
                // itself as the owner.
                return Impl.ContactManagerImpl.Instance;
            }
        }

        public static IChatManager ChatManager
        {
            get
            {
                return ChatManagerImpl.Instance;
            }
        }

        public static Main.ILogManager LogManager
        {
            get
            {
                return LogManagerImpl.Instance;
            }
        }

        public static Tools.VOIP.IVoipManager VoipManager
        {
            get
            {
                // CallObject.ValidateMobile asks this manager for the stored mobile-number memory
                // of a number.
                return VoipManagerImpl.Instance;
            }
        }

        public static IWorkGroupManager WorkGroupManager
        {
            get
            {
                return Impl.WorkGroupManagerImpl.Instance;
            }
        }

        public static IStructureManager StructureManager
        {
            get
            {
                return Impl.StructureManagerImpl.Instance;
            }
        }

        public static IFriendManager FriendManager
        {
            get
            {
                return Impl.FriendManagerImpl.Instance;
            }
        }

        public static IInitializationManager InitializationManager
        {
            get
            {
                return Impl.InitializationManagerImpl.Instance;
            }
        }

        public static ISmsManager SmsManager
        {
            get
            {
                return Impl.SmsManagerImpl.Instance;
            }
        }

        public static ISystemManager SystemManager
        {
            get
            {
                // ServerArgs.CompanyShortName from this manager becomes the call remark for
                // colleagues and server extensions.
                return Impl.SystemManagerImpl.Instance;
            }
        }

        public static IPermissionManager PermissionManager
        {
            get
            {
                return Impl.PermissionManagerImpl.Instance;
            }
        }

        /// <summary>
        /// 本人の情報操作
        /// </summary>
        public static IMyProfileManager MyProfileManager
        {
            get
            {
                return Impl.MyProfileManagerImpl.Instance;
            }
        }

        /// <summary>
        /// ファイル共有の管理
        /// </summary>
        public static IFileShareManager FileShareManager
        {
            get
            {
                return Tools.Impl.FileShareManagerImpl.Instance;
            }
        }

        /// <summary>
        /// クライアント側時計管理
        /// </summary>
        public static ITimerManager TimerManager
        {
            get
            {
                // Now from this manager stamps incoming chat messages, unless a delay stamp on a
                // text message replaces it.
                return Impl.TimerManagerImpl.Instance;
            }
        }
    }
}
