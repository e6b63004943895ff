/*
 * Reads and writes network settings (server address and port, proxy details, OA server, upgrade
 * URL) in the "net.ini" file through ConfigManager, grouped under the "server", "proxy" and
 * "oa_server" sections. One instance is shared through Instance. Server and OAServer fall back to
 * entries of HostSetting's host list when nothing is stored.
 */
using System;
using System.Configuration;
using AlvaLix.Enums;

namespace AlvaLix.Setting {
	public class NetSetting : SystemSettingBase, ISetting {
		static readonly string OA_SERVER = "oa_server";
		static readonly string S_SERVER = "server";
		static readonly string S_PROXY = "proxy";
		static NetSetting instance;

		NetSetting()
			: base("net.ini") {
		}

		/// <summary>
		/// Created on first read and returned on every later read; there is no locking.
		/// </summary>
		public static NetSetting Instance {
			get {
				if (instance == null) {
					instance = new NetSetting();
				}

				return instance;
			}
		}

		//Server节点
		public bool AutoFindServer {
			get { return ConfigManager.GetItem(S_SERVER, "auto_find_server", false); }
			set { ConfigManager.SetItem(S_SERVER, "auto_find_server", value); }
		}

		public string ProxyAccount {
			get { return ConfigManager.GetItem(S_PROXY, "proxy_account"); }
			set { ConfigManager.SetItem(S_PROXY, "proxy_account", value); }
		}

		public string ProxyPassword {
			get { return ConfigManager.GetItem(S_PROXY, "proxy_password"); }
			set { ConfigManager.SetItem(S_PROXY, "proxy_password", value); }
		}

		public int ProxyPort {
			get { return ConfigManager.GetItem(S_PROXY, "proxy_port", 8080); }
			set { ConfigManager.SetItem(S_PROXY, "proxy_port", value); }
		}

		public string ProxyServer {
			get { return ConfigManager.GetItem(S_PROXY, "proxy_address"); }
			set { ConfigManager.SetItem(S_PROXY, "proxy_address", value); }
		}

		//代理节点
		public ProxyType ProxyType {
			// Falls back to ProxyType.None when no proxy type is stored.
			get { return ConfigManager.GetItem<ProxyType>(S_PROXY, "proxy_type", ProxyType.None); }
			set { ConfigManager.SetItem<ProxyType>(S_PROXY, "proxy_type", value); }
		}

		public string Server {
			get {
				string server = ConfigManager.GetItem(S_SERVER, "server_address");
				// If no address is stored, the first host from HostSetting is used. If that list
				// is null or empty, the stored null or empty value is returned.
				if (string.IsNullOrEmpty(server)) {
					string[] hostArray = HostSetting.Instance.HostsArray;
					if (hostArray != null && hostArray.Length > 0)
					    server = hostArray[0];
				}
				return server;
			}
			set { ConfigManager.SetItem(S_SERVER, "server_address", value); }
		}

		public String OAServer {
			get {
				string serverAddress = ConfigManager.GetItem(OA_SERVER, "oa_server_address");
				// Uses the third host (index 2), so a list with only two hosts leaves the result
				// empty.
				if (string.IsNullOrEmpty(serverAddress)) {
					string[] hostArray = HostSetting.Instance.HostsArray;
					if (hostArray != null && hostArray.Length > 2)
						serverAddress = hostArray[2];
				}
				return serverAddress;
			}
			set { ConfigManager.SetItem(OA_SERVER, "oa_server_address", value); }
		}

		public String UpgradeURL {
			get { return ConfigManager.GetItem(S_SERVER, "upgrade_url"); }
			set { ConfigManager.SetItem(S_SERVER, "upgrade_url", value); }
		}

		public int Port {
			get { return ConfigManager.GetItem(S_SERVER, "server_port", DefaultSetting.PORT); }
			set { ConfigManager.SetItem(S_SERVER, "server_port", value); }
		}

		/// <summary>
		/// Reset and Save do nothing. Each setter passes its value straight to
		/// ConfigManager.SetItem.
		/// </summary>
		public void Reset() {
		}

		public void Save() {
		}
	}
}
