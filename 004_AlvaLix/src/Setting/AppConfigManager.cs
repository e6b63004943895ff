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
            ConfigurationManager.AppSettings[key] = value;
        }

        /// <summary>
        /// 根据key来取value的值。
        /// </summary>
        /// <param name="key">配置项名称。</param>
        /// <returns>配置项的值。</returns>
        public string GetItem(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
