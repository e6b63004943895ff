/*
 * Holds system settings tied to the sys.ini name given to the base class. The private constructor
 * leaves Instance as the only way to get the single shared object.
 */
using System.Resources;

namespace AlvaLix.Setting {
    public class SystemSetting : SystemSettingBase, ISetting {

        private static SystemSetting instance;

        private SystemSetting()
            : base("sys.ini") {
        }

        public static SystemSetting Instance {
            get {
                if (instance == null) {
                    instance = new SystemSetting();
                }
                return instance;
            }
        }

        public string UserDbName {
            get {
                // Comes from DefaultSetting, not from the ini file.
                return DefaultSetting.DB_NAME;
            }
        }

        public void Reset() {

        }

        public void Save() {
            
        }
    }
}
