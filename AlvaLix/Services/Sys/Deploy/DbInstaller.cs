/*
 * Installs and upgrades the database from SQL script files under Resources/Database in the
 * application folder, filling in the steps of InstallerBase. A fresh install runs the main script,
 * and each upgrade step runs the script of the same name in Upgrade/<version> if that file exists.
 * The installed version is kept through PropertyManager.DbVersion, while the installed flag is
 * kept per account in UserBaseSetting.
 */
using System.IO;
using System.Windows.Forms;
using AlvaLix.Setting;
using AlvaLix.Daos.Help;

namespace AlvaLix.Services.Sys.Deploy
{
    public class DbInstaller : InstallerBase
    {
        static readonly string SCRIPT_FILE_PATH = Path.Combine(Application.StartupPath, "Resources", "Database");
        static readonly string SCRIPT_FILE_NAME = @"prirevex_sqlite.sql";

        /// <summary>
        /// The account only selects whose UserBaseSetting holds the installed flag.
        /// </summary>
        public DbInstaller(string account)
            : base(SCRIPT_FILE_PATH)
        {
            this.account = account;
        }

        #region IInstaller 成员

        private string account;

        protected override void DoUpgrade(int version)
        {
            // For version 3 this is Database/Upgrade/3/<script name>. Nothing here changes
            // InstalledVersion, so the script itself must store its version as DbVersion, or
            // InstallerBase.Install throws for that step; a missing file is skipped and likewise
            // leaves the version unchanged.
            string file = Path.Combine(SCRIPT_FILE_PATH, "Upgrade", version.ToString(), SCRIPT_FILE_NAME);
            if (File.Exists(file)) ExeccuteScriptFile(file);
        }

        private void ExeccuteScriptFile(string file)
        {
            // The whole file is read into one string and run as a single script through
            // DbHelper.DB.
            StreamReader sr = new StreamReader(file);
            string sql = sr.ReadToEnd();
            DbHelper.DB.ExecuteScript(sql);
        }

        protected override void DoInstall()
        {
            string file = Path.Combine(SCRIPT_FILE_PATH, SCRIPT_FILE_NAME);
            ExeccuteScriptFile(file);
        }

        protected override int InstalledVersion
        {
            get
            {
                return PropertyManager.DbVersion;
            }
            set
            {
                PropertyManager.DbVersion = value;
            }
        }

        /// <summary>
        /// Unlike the version, this flag is per account, so each account's setting decides whether
        /// DoInstall runs.
        /// </summary>
        protected override bool Installed
        {
            get
            {
                return UserBaseSetting.GetInstance(account).DbInstalled;
            }
            set
            {
                UserBaseSetting.GetInstance(account).DbInstalled = value;
            }
        }

        #endregion
    }
}
