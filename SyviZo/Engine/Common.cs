using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyviZo.Interface;

namespace SyviZo.Engine
{
    /// <summary>
    /// 插件配置读取、实例缓存等公共方法
    /// </summary>
    public static class Common
    {
        private static readonly Hashtable instances = new Hashtable();

        /// <summary>
        /// 客户自选插件的INI文件（节 AppPlugins，键为插件标识，值 1 为选用）
        /// </summary>
        public static string IniFile { get; set; } = AppDomain.CurrentDomain.BaseDirectory + "PluginConfig.ini";

        /// <summary>
        /// Only the exact value "1" selects the customer configuration. A missing key reads as null
        /// and selects appSettings.
        /// </summary>
        private static bool UseCustomerConfig
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["UseCustomerConfig"] == "1"; }
        }

        /// <summary>
        /// 配置中的全部键：UseCustomerConfig 为 1 时取 PluginConfig.xml，否则取程序的 appSettings
        /// </summary>
        public static List<string> GetConfigAllKeys()
        {
            return UseCustomerConfig ? ConfigurationManager.AppSettings.AllKeys : System.Configuration.ConfigurationManager.AppSettings.AllKeys.ToList();
        }

        /// <summary>
        /// 配置值，键不存在时为空串
        /// </summary>
        public static string GetConfigValue(string key)
        {
            // A missing key gives "" rather than null, so callers can compare or concatenate
            // without a null check.
            return (UseCustomerConfig ? ConfigurationManager.AppSettings[key] : System.Configuration.ConfigurationManager.AppSettings[key]) ?? "";
        }

        /// <summary>
        /// 以 suffix 结尾的配置，子项为同前缀的其他配置
        /// </summary>
        public static List<AppSetting> GetConfigsEndsWith(string suffix)
        {
            List<string> keys = GetConfigAllKeys();
            // Example: suffix "_Enable" and key "A_Enable" give prefix "A_", so "A_Path" becomes a
            // child and "B_Path" does not.
            return keys.Where(k => k.EndsWith(suffix)).Select(k =>
            {
                AppSetting setting = new AppSetting(k, GetConfigValue(k));
                // A key equal to the suffix has an empty prefix and takes every key not ending in
                // the suffix as a child.
                string prefix = k.Substring(0, k.Length - suffix.Length);
                setting.Children.AddRange(keys.Where(k1 => k1.StartsWith(prefix) && !k1.EndsWith(suffix)).Select(k1 => new AppSetting(k1, GetConfigValue(k1))));
                return setting;
            }).ToList();
        }

        /// <summary>
        /// 按键缓存实例：已有则返回缓存的实例，否则用 ts 指定的构造函数创建并缓存（cache 为空时用公共缓存）
        /// </summary>
        public static object GetInstanceByCache(string key, Type type, IDictionary cache, Type[] ts, object[] args)
        {
            // The lock and the lookup use the same chosen cache, so concurrent callers with the
            // same key get one instance.
            cache = cache ?? instances;
            lock (cache)
            {
                // A cached entry is returned as is, even if type, ts or args differ from the first
                // call.
                if (cache.Contains(key)) return cache[key];
                // A null ts selects the parameterless constructor, and a null args passes no
                // arguments.
                var ctor = type.GetConstructor(ts ?? Type.EmptyTypes);
                if (ctor == null) throw new MissingMethodException(type.FullName, ".ctor");
                object obj = ctor.Invoke(args ?? new object[0]);
                cache[key] = obj;
                return obj;
            }
        }

        /// <summary>
        /// 读INI文件中的值，最多 size - 1 个字符；没有时为空串
        /// </summary>
        public static string ReadIni(string section, string key, string file, int size)
        {
            // A missing file reads the same as a missing key.
            if (!File.Exists(file)) return "";
            bool inSection = false;
            // Section and key names compare without case, and the first matching line wins.
            foreach (string line in File.ReadAllLines(file).Select(l => l.Trim()))
            {
                // A key needs text before the "=", so a line starting with "=" never matches.
                int eq = line.IndexOf('=');
                // Lines before the first section header belong to no section and never match. A
                // later header with the same name reopens that section.
                if (line.StartsWith("[") && line.EndsWith("]"))
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                else if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    string value = line.Substring(eq + 1).Trim();
                    // Example: size 4 and value "abcdef" give "abc". A size of 0 or less gives "".
                    return value.Length < size ? value : value.Substring(0, Math.Max(size - 1, 0));
                }
            }
            return "";
        }

        /// <summary>
        /// 反串行化插件对象
        /// </summary>
        public static IPlugin DeserializablePluginObject(Stream s)
        {
            return BinaryFormatter<IPlugin>.Deserialize(s);
        }

        /// <summary>
        /// 以参数调用委托
        /// </summary>
        public static object InvokeMethod(this Delegate method, params object[] args)
        {
            // DynamicInvoke wraps an exception from the target in TargetInvocationException.
            return method.DynamicInvoke(args);
        }
    }
}
