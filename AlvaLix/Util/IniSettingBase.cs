/*
 * Gives derived settings classes one IniConfigManager for the file path passed at construction,
 * and reports whether that file exists.
 */
namespace AlvaLix.Util
{
    public abstract class IniSettingBase
    {
        private IniConfigManager configManager;
        protected IniConfigManager ConfigManager
        {
            get
            {
                return configManager;
            }
        }

        public bool Exists
        {
            get
            {
                return configManager.ExistsFile();
            }
        }

        protected IniSettingBase(string filePath)
        {
            configManager = new IniConfigManager(filePath);
        }
    }
}
