namespace AlvaLix.Util
{
    public static class RegistryKeyUtil
    {
        public static string GetRegistData(string name, string valueKey)
        {
            string registData;
            // Reads from HKEY_CLASSES_ROOT and opens the key writable, so the process needs write
            // access to it.
            Microsoft.Win32.RegistryKey rootOfKey = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey keyOfAppPath = rootOfKey.OpenSubKey(name, true);
            // Throws if the key or the value is absent, since neither result is checked.
            registData = keyOfAppPath.GetValue(valueKey).ToString();
            return registData;
        }

        /// <summary>
        /// Opens the key with write access, so a key that exists but cannot be written is reported
        /// as missing or throws.
        /// </summary>
        public static bool IsRegeditExit(string name)
        {
            Microsoft.Win32.RegistryKey rootOfKey = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey key = rootOfKey.OpenSubKey(name, true);
            if (key != null) 
            {
                return true;
            }
            return false;
        }
    }
}
