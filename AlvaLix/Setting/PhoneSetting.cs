/*
 * Gives one shared instance, built with "phone.ini", whose speaker and microphone volumes are read
 * from and written to the "phone" section through ConfigManager, defaulting to 0 when unset.
 */
namespace AlvaLix.Setting
{
	public class PhoneSetting : SystemSettingBase
	{
		private static readonly string S = "phone";

		private static PhoneSetting instance;

		private PhoneSetting()
			: base("phone.ini")
		{
		}

		public static PhoneSetting Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PhoneSetting();
				}

				return instance;
			}
		}

		public int PhoneSpkVolume
		{
			get { return ConfigManager.GetItem(S, "spk_volume", 0); }
			set { ConfigManager.SetItem(S, "spk_volume", value); }
		}

		public int PhoneMicVolume
		{
			get { return ConfigManager.GetItem(S, "mic_volume", 0); }
			set { ConfigManager.SetItem(S, "mic_volume", value); }
		}
	}
}
