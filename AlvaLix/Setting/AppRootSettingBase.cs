/*
 * Points the INI settings base at a file, named by the subclass, inside the program's base
 * directory.
 */
using System;
using System.IO;
using AlvaLix.Util;

namespace AlvaLix.Setting
{
    /// <summary>
    /// 程序目录下的配置文件读写
    /// </summary>
    public abstract class AppRootSettingBase : IniSettingBase
    {
        protected AppRootSettingBase(string fileName)
            : base(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName))
        { }
    }
}
