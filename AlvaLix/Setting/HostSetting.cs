using System;
using AlvaLix.Common;
using AlvaLix.Util;

namespace AlvaLix.Setting
{
	/// <summary>
	/// 主机设置
	/// </summary>
	public class HostSetting : AppRootSettingBase
	{
        /// <summary>
        /// 名称
        /// </summary>
        static readonly string S = "";

		/// <summary>
		/// 实例
		/// </summary>
		private static HostSetting instance;

        /// <summary>
        /// 实例
        /// </summary>
        public static HostSetting Instance
        {
            get
            {
                // Created on first access; the constructor is private.
                if (instance == null)
                    instance = new HostSetting();
                return instance;
            }
        }
		/// <summary>
		/// 构造函数 -- 私有
		/// </summary>
		private HostSetting():base("host.ini")
		{
		}

		/// <summary>
		/// Host 数组
		/// </summary>
		public string[] HostsArray
		{
			get
			{
				string hostStr = Hosts;
				// Hosts is already trimmed; a blank value gives null, not an empty array.
				if(String.IsNullOrEmpty(hostStr.Trim()))
				{
					return null;
				}
				// Entries are not trimmed and empty ones are kept: "a, b,,c" gives "a", " b", "",
				// "c".
				return hostStr.Split(',');
			}
			set
			{
				// {"a","b"} is stored as "a,b".
				Hosts = String.Join(",", value);
			}
		}

		/// <summary>
		/// Hosts（使用“,”分割）
		/// </summary>
		public string Hosts
		{
			get
			{
				return ConfigManager.GetItem(S, "host").Trim();
			}
			set
			{
				ConfigManager.SetItem(S, "host", value);
			}
		}
	}
}
