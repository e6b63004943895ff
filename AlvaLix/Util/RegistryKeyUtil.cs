namespace AlvaLix.Util
{
    public static class RegistryKeyUtil
    {
        public static string GetRegistData(string name, string valueKey)
        {
            string registData;
            // Reads from HKEY_CLASSES_ROOT and opens the key read-only, so the process needs only read
            // access to it.
            Microsoft.Win32.RegistryKey rootOfKey = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey keyOfAppPath = rootOfKey.OpenSubKey(name, false);
            // Throws if the key or the value is absent, since neither result is checked.
            registData = keyOfAppPath.GetValue(valueKey).ToString();
            return registData;
        }

        /// <summary>
        /// Opens the key read-only, so a key that exists is reported as present even when it
        /// cannot be written.
        /// </summary>
        public static bool IsRegeditExit(string name)
        {
            Microsoft.Win32.RegistryKey rootOfKey = Microsoft.Win32.Registry.ClassesRoot;
            Microsoft.Win32.RegistryKey key = rootOfKey.OpenSubKey(name, false);
            if (key != null) 
            {
                return true;
            }
            return false;
        }
    }
}
