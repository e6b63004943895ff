/*
 * Reads and writes start-up options in "init.ini" through the inherited ConfigManager, using the
 * "INIT", "base" and "SIPReg" sections. One shared instance is created on first access to Instance
 * and reused afterwards. Getters return a default when a key is absent, and the data-directory
 * getter also saves its default. Changing the language saves it and then notifies LanguageChanged
 * subscribers.
 */
using System;
using System.IO;
using AlvaLix.Common;
using AlvaLix.Util;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 初始设置的设置集合
    /// </summary>
    public class InitialSettings : AppRootSettingBase
    {
        /// <summary>
        /// Receives the newly chosen language after it has been saved.
        /// </summary>
        public delegate void LanguageChangedHandler(LanguageType lanType);

        /// <summary>
        /// 语言值改变事件处理
        /// </summary>
        public event LanguageChangedHandler LanguageChanged;

        /// <summary>
        /// 实例
        /// </summary>
        private static InitialSettings instance;

        /// <summary>
        /// 名称
        /// </summary>
        static readonly string S = "INIT";

        /// <summary>
        /// Section name for the registration flag, kept apart from the "INIT" section.
        /// </summary>
        static readonly string SIP = "SIPReg";

        /// <summary>
        /// 基本信息 名称
        /// </summary>
        private static readonly string S_BASE = "base";


        /// <summary>
        /// 更新信息 名称
        /// </summary>
        private static readonly string U = "Upgrade";

        /// <summary>
        /// 构造函数 -- 私有
        /// </summary>
        private InitialSettings()
            : base("init.ini")
        {

        }

        /// <summary>
        /// 实例
        /// </summary>
        public static InitialSettings Instance
        {
            get
            {
                // The constructor is private, so this is the only place an instance is made.
                if (instance == null)
                    instance = new InitialSettings();
                return instance;
            }
        }

        /// <summary>
        /// 文件传输保存路径
        /// </summary>
        public string AppDataDirectory
        {
            get
            {
                string appDataDir = ConfigManager.GetItem(S, "appDataDirectory");
                // A missing or empty entry falls back to a folder under My Documents; for example,
                // product name "Foo" gives "<MyDocuments>\Foo Files".
                if (string.IsNullOrEmpty(appDataDir))
                {
                    string userSetting = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                    appDataDir = Path.Combine(userSetting, ApplicationInfo.ProductName + " Files");
                    // Assigning through the property creates the folder and stores the path, so
                    // the next read returns it directly.
                    this.AppDataDirectory = appDataDir;
                }
                return appDataDir;
            }
            set
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(value);
                // The folder is created before the path is stored, so callers can use it right
                // after setting.
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                }
                ConfigManager.SetItem(S, "appDataDirectory", value);
            }
        }
        /// <summary>
        /// 是否注册
        /// </summary>
       
        public bool SIPHaveRegist
        {
            get
            {
                // Not registered when the key is absent.
                return ConfigManager.GetItem(SIP, "sipRegist1", false);
            }
            set
            {
                ConfigManager.SetItem(SIP, "sipRegist1", value);
            }
        }
        /// <summary>
        /// 获取或设置当前序号
        /// </summary>
        public int RegVersion
        {
            get
            {
                // Zero when no number has been stored.
                return this.ConfigManager.GetItem(S, "regVersion", 0);
            }
            set
            {

                this.ConfigManager.SetItem(S, "regVersion", value);
            }
        }

        /// <summary>
        /// 获取或设置当前语言
        /// </summary>
        private LanguageType currentLan = LanguageType.SimpleChinese;
        public LanguageType LanguageType
        {
            get
            {
                // Each read reloads the value from the file and refreshes currentLan, so the
                // setter compares against the last value read or set. The enum is stored as its
                // integer value.
                this.currentLan = (LanguageType)this.ConfigManager.GetItem(S_BASE, "language", (int)LanguageType.SimpleChinese);
                return this.currentLan;
            }
            set
            {
                // Setting the same value again writes nothing and raises no event.
                if (this.currentLan != value)
                {
                    this.ConfigManager.SetItem(S_BASE, "language", (int)value);
                    this.currentLan = value;
                    // Subscribers are notified only after the new value is saved and cached.
                    if (LanguageChanged != null)
                        LanguageChanged(value);
                }
            }
        }

        /// <summary>
        /// 是否开机自动启动
        /// </summary>
        public bool AutoStart
        {
            get
            {
                // Auto start is on when the key is missing.
                return this.ConfigManager.GetItem(S_BASE, "auto_start", true);
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "auto_start", value);
            }
        }
    }
}
