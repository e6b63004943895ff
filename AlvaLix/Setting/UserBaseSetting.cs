/*
 * Holds per-account user preferences, stored through the inherited ConfigManager in
 * baseSetting.ini under base, capture, chat and file sections. Each property reads its stored item
 * on every get, with a default where one is given, and writes it back on set. Several setters
 * raise change events. Setters backed by a cached field fire only when the new value differs from
 * the last one read or written, while the others fire on every write. GetInstance keeps a single
 * instance, rebuilt whenever a different account asks.
 */
using System;
using System.Drawing;
using AlvaLix.Enums;

namespace AlvaLix.Setting
{
    public class UserBaseSetting : UserSettingBase
    {
        /// <summary>
        /// Section names in the ini file; every key below is stored under one of these.
        /// </summary>
        static readonly string S_BASE = "base";
        static readonly string S_CAPTURE = "capture";
        static readonly string S_CHAT = "chat";
        static readonly string S_FILE = "file";

        private static UserBaseSetting instance;
        private static string instanceAccount;

        /// <summary>
        /// Returns the shared instance for the given account; a new one is built only when the
        /// account differs, so handlers attached to an earlier account's instance stop receiving events.
        /// </summary>
        public static UserBaseSetting GetInstance(string account)
        {
            if (instance == null || instanceAccount != account)
            {
                instance = new UserBaseSetting(account);
                instanceAccount = account;
            }
            return instance;
        }

        /// <summary>
        /// Private so that GetInstance is the only way to build one; the account and file name go
        /// to UserSettingBase.
        /// </summary>
        private UserBaseSetting(string account) : base(account, "baseSetting.ini")
        {
        }


        public event EventHandler SoundSettingChanged;

        /// <summary>
        /// Defaults to true when unset. The setter raises SoundSettingChanged on every write, even
        /// an unchanged one, with null event args.
        /// </summary>
        public bool SoundOpen
        {
            get
            {
                return ConfigManager.GetItem(S_BASE, "sound_open", true);
            }
            set
            {
                ConfigManager.SetItem(S_BASE, "sound_open", value);
                if (SoundSettingChanged != null)
                {
                    SoundSettingChanged.Invoke(this, null);
                }
            }
        }


        public event EventHandler HotKeyChanged;

        /// <summary>
        /// Stored as two comma-separated numbers. The default is "3,80", because
        /// Convert.ToInt32('P') is 80; an empty stored value also falls back to it. Every write
        /// raises HotKeyChanged.
        /// </summary>
        public string CaptureScreen
        {
            get
            {
                string defaultScreen = string.Format("{0},{1}", 3, Convert.ToInt32('P'));
                string current = ConfigManager.GetItem(S_BASE, "capture_screen");
                return string.IsNullOrEmpty(current) ? defaultScreen : current;
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "capture_screen", value);
                if (HotKeyChanged != null)
                {
                    HotKeyChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Uses the same format and fallback as CaptureScreen; the default is "3,88", because 'X'
        /// is 88. It shares HotKeyChanged with CaptureScreen, so a handler cannot tell which of the
        /// two changed.
        /// </summary>
        public string GetMessage
        {
            get
            {
                string defaultGet = string.Format("{0},{1}", 3, Convert.ToInt32('X'));
                string current = ConfigManager.GetItem(S_BASE, "get_message");
                return string.IsNullOrEmpty(current) ? defaultGet : current;
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "get_message", value);
                if (HotKeyChanged != null)
                {
                    HotKeyChanged(this, null);
                }
            }
        }

        /// <summary>
        /// Defaults to CtrlEnter and raises no event.
        /// </summary>
        public HotKeyType.SendHotKey SendMessage
        {
            get
            {
                return ConfigManager.GetItem<HotKeyType.SendHotKey>(S_BASE, "send_message", HotKeyType.SendHotKey.CtrlEnter);
            }
            set
            {
                this.ConfigManager.SetItem<HotKeyType.SendHotKey>(S_BASE, "send_message", value);
            }
        }


        public event LanguageChangedHandler LanguageChanged;

        /// <summary>
        /// Caches the last value read or written. Until the getter runs it holds SimpleChinese, so
        /// a first set to SimpleChinese writes nothing and raises no event.
        /// </summary>
        private LanguageType currentLan = LanguageType.SimpleChinese;

        /// <summary>
        /// The getter refreshes the cache from the file, defaulting to SimpleChinese. The setter
        /// writes and raises LanguageChanged only when the value differs from the cache.
        /// </summary>
        public LanguageType LanguageType
        {
            get
            {
                this.currentLan = this.ConfigManager.GetItem(UserBaseSetting.S_BASE, "language", LanguageType.SimpleChinese);
                return this.currentLan;
            }
            set
            {
                if (this.currentLan != value)
                {
                    this.ConfigManager.SetItem<LanguageType>(UserBaseSetting.S_BASE, "language", value);
                    this.currentLan = value;
                    if (this.LanguageChanged != null)
                    {
                        this.LanguageChanged(value);
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to true when unset.
        /// </summary>
        public bool StatusSwitch
        {
            get
            {
                return ConfigManager.GetItem(S_BASE, "status_switch", true);
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "status_switch", value);
            }
        }

        /// <summary>
        /// Defaults to 5 when unset.
        /// </summary>
        public int StatusTime
        {
            get
            {
                return ConfigManager.GetItem(S_BASE, "status_time", 5);
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "status_time", value);
            }
        }

        /// <summary>
        /// When unset the default is the current time, so each read before the first write returns
        /// a different value.
        /// </summary>
        public DateTime LastStartTime
        {
            get
            {
                return ConfigManager.GetItem(S_BASE, "laststart_time", DateTime.Now);
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "laststart_time", value);
            }
        }

        /// <summary>
        /// Defaults to 0 when unset.
        /// </summary>
        public int LastLoginPID
        {
            get
            {
                return ConfigManager.GetItem(S_BASE, "lastlogin_pid", 0);
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "lastlogin_pid", value);
            }
        }

        #region 联系人

        public event DepartDisplayStyleChangedHandler DepartDisplayStyleChanged;

        private DepartDisplayStyle departDisplayStyle;

        /// <summary>
        /// The four display-style properties here share the LanguageType pattern. The getter
        /// refreshes the cached field, and the setter writes and raises its event only on change.
        /// Stored defaults are All for departments and colleagues, Group for public contacts and
        /// Company for companies. Before any read, each cached field holds its enum's zero value,
        /// so a first set equal to that value is skipped.
        /// </summary>
        public DepartDisplayStyle DepartDisplayStyle
        {
            get
            {
                departDisplayStyle = ConfigManager.GetItem<DepartDisplayStyle>(S_BASE, "DepartDisplayStyle", DepartDisplayStyle.All);
                return departDisplayStyle;
            }
            set
            {
                if (departDisplayStyle != value)
                {
                    ConfigManager.SetItem<DepartDisplayStyle>(S_BASE, "DepartDisplayStyle", value);
                    departDisplayStyle = value;
                    if (DepartDisplayStyleChanged != null)
                    {
                        this.DepartDisplayStyleChanged(value);
                    }
                }
            }
        }

        public event ColleagueDisplayStyleChangedHandler ColleagueDisplayStyleChanged;

        private ColleagueDisplayStyle colleagueDisplayStyle;

        public ColleagueDisplayStyle ColleagueDisplayStyle
        {
            get
            {
                colleagueDisplayStyle = ConfigManager.GetItem<ColleagueDisplayStyle>(S_BASE, "ColleagueDisplayStyle", ColleagueDisplayStyle.All);
                return colleagueDisplayStyle;
            }
            set
            {
                if (colleagueDisplayStyle != value)
                {
                    ConfigManager.SetItem<ColleagueDisplayStyle>(S_BASE, "ColleagueDisplayStyle", value);
                    colleagueDisplayStyle = value;
                    if (ColleagueDisplayStyleChanged != null)
                    {
                        this.ColleagueDisplayStyleChanged(value);
                    }
                }
            }
        }

        public event PublicDisplayStyleChangedHandler PublicDisplayStyleChanged;

        private PublicDisplayStyle publicDisplayStyle;

        public PublicDisplayStyle PublicDisplayStyle
        {
            get
            {
                publicDisplayStyle = ConfigManager.GetItem<PublicDisplayStyle>(S_BASE, "PublicDisplayStyle", PublicDisplayStyle.Group);
                return publicDisplayStyle;
            }
            set
            {
                if (publicDisplayStyle != value)
                {
                    ConfigManager.SetItem<PublicDisplayStyle>(S_BASE, "PublicDisplayStyle", value);
                    publicDisplayStyle = value;
                    if (PublicDisplayStyleChanged != null)
                    {
                        this.PublicDisplayStyleChanged(value);
                    }
                }
            }
        }
        
        public event CompanyDisplayStyleChangedHandler CompanyDisplayStyleChanged;

        private CompanyDisplayStyle companyDisplayStyle;

        public CompanyDisplayStyle CompanyDisplayStyle
        {
            get
            {
                companyDisplayStyle = ConfigManager.GetItem<CompanyDisplayStyle>(S_BASE, "CompanyDisplayStyle", CompanyDisplayStyle.Company);
                return companyDisplayStyle;
            }
            set
            {
                if (companyDisplayStyle != value)
                {
                    ConfigManager.SetItem<CompanyDisplayStyle>(S_BASE, "CompanyDisplayStyle", value);
                    companyDisplayStyle = value;
                    if (CompanyDisplayStyleChanged != null)
                    {
                        this.CompanyDisplayStyleChanged(value);
                    }
                }
            }
        }


        /// <summary>
        /// Defaults to false when unset.
        /// </summary>
        public bool DbInstalled
        {
            get
            {
                return ConfigManager.GetItem(S_BASE, "dbInstalled", false);
            }
            set
            {
                this.ConfigManager.SetItem(S_BASE, "dbInstalled", value);
            }
        }

        #endregion 联系人

        #region 截屏

        public bool HiddenCurrentWindow
        {
            get
            {
                // Defaults to false in the capture section.
                return ConfigManager.GetItem(S_CAPTURE, "HiddenCurrentWindow", false);
            }
            set
            {
                this.ConfigManager.SetItem(S_CAPTURE, "HiddenCurrentWindow", value);
            }
        }

        public bool ShowToolBar
        {
            get
            {
                // Defaults to true in the capture section.
                return ConfigManager.GetItem(S_CAPTURE, "ShowToolBar", true);
            }
            set
            {
                this.ConfigManager.SetItem(S_CAPTURE, "ShowToolBar", value);
            }
        }
        #endregion

        #region 消息框

        public string FontName
        {
            get
            {
                // Read with the two-argument GetItem, with no default of its own.
                return ConfigManager.GetItem(S_CHAT, "FontName");
            }
            set
            {
                this.ConfigManager.SetItem(S_CHAT, "FontName", value);
            }
        }

        /// <summary>
        /// Stored as "R,G,B" text, so red is saved as "255,0,0". Alpha is not stored, so a read
        /// returns an opaque color. A stored value without exactly three parts gives Black.
        /// Non-numeric parts make int.Parse throw, and parts outside 0–255 make Color.FromArgb
        /// throw.
        /// </summary>
        public Color FontColor
        {
            get
            {
                Color color = Color.Black;
                string sValue = ConfigManager.GetItem(S_CHAT, "FontColor", string.Empty);
                if (!string.IsNullOrEmpty(sValue))
                {
                    string[] RGB = sValue.Split(new char[] { ',' });
                    if (RGB.Length == 3)
                        color = Color.FromArgb(int.Parse(RGB[0]), int.Parse(RGB[1]), int.Parse(RGB[2]));
                }

                return color;
            }
            set
            {
                this.ConfigManager.SetItem(S_CHAT, "FontColor", string.Format("{0},{1},{2}", value.R, value.G, value.B));
            }
        }

        public float FontSize
        {
            get
            {
                // Defaults to 10.0f when unset.
                return ConfigManager.GetItem(S_CHAT, "FontSize", (float)10.0);
            }
            set
            {
                this.ConfigManager.SetItem(S_CHAT, "FontSize", value);
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                // Defaults to Regular when unset.
                return ConfigManager.GetItem<FontStyle>(S_CHAT, "FontStyle", FontStyle.Regular);
            }
            set
            {
                this.ConfigManager.SetItem<FontStyle>(S_CHAT, "FontStyle", value);
            }
        }

        #endregion

        #region 文件传输 / 文件存储

        /// <summary>
        /// The three path settings live in the file section and have no default.
        /// </summary>
        public string FilePath
        {
            get
            {
                return ConfigManager.GetItem(S_FILE, "FilePath");
            }
            set
            {
                this.ConfigManager.SetItem(S_FILE, "FilePath", value);
            }
        }

        public string AcceptFaxFilePath
        {
            get
            {
                return ConfigManager.GetItem(S_FILE, "AcceptFaxFilePath");
            }
            set
            {
                this.ConfigManager.SetItem(S_FILE, "AcceptFaxFilePath", value);
            }
        }

        public string SendFaxFilePath
        {
            get
            {
                return ConfigManager.GetItem(S_FILE, "SendFaxFilePath");
            }
            set
            {
                this.ConfigManager.SetItem(S_FILE, "SendFaxFilePath", value);
            }
        }

        #endregion

        #region 界面参数

        public event ValueChangedHandler TopMostChanged;
        private bool topMost = true;

        /// <summary>
        /// Follows the change-only pattern. The field starts true, matching the stored default, so
        /// a set to true before any read writes nothing.
        /// </summary>
        public bool MainFormTopMost
        {
            get
            {
                topMost = ConfigManager.GetItem(S_BASE, "mfTopMost", true);
                return topMost;
            }
            set
            {
                if (topMost != value)
                {
                    this.ConfigManager.SetItem(S_BASE, "mfTopMost", value);
                    topMost = value;
                    if (TopMostChanged != null)
                    {
                        this.TopMostChanged(value);
                    }
                }
            }
        }

        public event ValueChangedHandler InputStatusChanged;
        private bool inputStatus;
        /// <summary>
        /// The field starts false while the stored default is true. Before any read, a set to false
        /// is skipped, and a set to true is written and raises InputStatusChanged.
        /// </summary>
        public bool InputStatus
        {
            get
            {
                inputStatus = ConfigManager.GetItem(S_BASE, "inputStatus", true);
                return inputStatus;
            }
            set
            {
                if (inputStatus != value)
                {
                    this.ConfigManager.SetItem(S_BASE, "inputStatus", value); 
                    inputStatus = value;
                    if (InputStatusChanged != null)
                    {
                        InputStatusChanged(value);
                    }
                }
            }
        }

        public event ValueChangedHandler GetWordChanged;
        private bool getWord;
        /// <summary>
        /// Same start-up mismatch as InputStatus: the field starts false against a stored default
        /// of true, so before any read only a set to true is written and raises GetWordChanged.
        /// </summary>
        public bool GetWord
        {
            get
            {
                getWord = ConfigManager.GetItem(S_BASE, "getWord", true);
                return getWord;
            }
            set
            {
                if (getWord != value)
                {
                    this.ConfigManager.SetItem(S_BASE, "getWord", value);
                    getWord = value;
                    if (GetWordChanged != null)
                    {
                        GetWordChanged(value);
                    }
                }
            }
        }

        #endregion

    }
}
