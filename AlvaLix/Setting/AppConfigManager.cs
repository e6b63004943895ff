/*
 * Reads and writes appSettings entries in the running executable's configuration file. Writes are
 * saved to disk at once and refreshed so that later reads see them.
 */
using System.Configuration;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 应用程序配置管理中心。
    /// </summary>
    public class AppConfigManager
    {
        /// <summary>
        /// 更改指定的项的值。
        /// </summary>
        /// <param name="key">配置项名称。</param>
        /// <param name="value">修改后的值。</param>
        public void SetItem(string key, string value)
        {
            // ConfigurationUserLevel.None opens the application-level configuration file, not a
            // per-user one.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A missing key is added and an existing key is overwritten, so the key never appears
            // twice.
            if (config.AppSettings.Settings[key] == null)
                config.AppSettings.Settings.Add(key, value);
            else
                config.AppSettings.Settings[key].Value = value;
            // ConfigurationSaveMode.Modified writes only the settings that changed.
            config.Save(ConfigurationSaveMode.Modified);
            // Without this refresh, ConfigurationManager.AppSettings would keep returning the
            // cached value, and GetItem would not see the new one.
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// 根据key来取value的值。
        /// </summary>
        /// <param name="key">配置项名称。</param>
        /// <returns>配置项的值。</returns>
        public string GetItem(string key)
        {
            // Returns null when the key is not present.
            return ConfigurationManager.AppSettings[key];
        }
    }
}
