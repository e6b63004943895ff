/*
 * Gives one shared, lazily created object whose Name property reads and writes the "name" key of
 * the "information" section through ConfigManager, with Company.ini passed to the base
 * constructor.
 */
namespace AlvaLix.Setting
{
    public class CompanySetting : SystemSettingBase, ISetting
    {
        private static readonly string S_INFO = "information";

        /// <summary>
        /// Private so callers reach the object only through Instance.
        /// </summary>
        private CompanySetting() : base("Company.ini")
        {
        }

        private static CompanySetting instance;
        public static CompanySetting Instance
        {
            get
            {
                // Created on first access; later reads return the same object.
                if (instance == null)
                {
                    instance = new CompanySetting();
                }
                return instance;
            }
        }

        public string Name
        {
            get { return ConfigManager.GetItem(S_INFO, "name"); }
            set { ConfigManager.SetItem(S_INFO, "name", value); }
        }

        public void Reset()
        {

        }

        public void Save()
        {

        }
    }
}
