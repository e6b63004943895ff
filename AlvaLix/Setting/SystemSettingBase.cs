/*
 * Opens an application-wide INI file with the given name directly under the app data directory,
 * not inside any account's folder.
 */
using System.IO;
using AlvaLix.Util;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 系统配置文件读写
    /// </summary>
    public class SystemSettingBase : IniSettingBase
    {
        public SystemSettingBase(string fileName)
            : base(Path.Combine(InitialSettings.Instance.AppDataDirectory, fileName))
        { }
    }
}
