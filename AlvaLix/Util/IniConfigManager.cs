/*
 * Reads and writes named values in one INI file through the Win32 private profile functions, with
 * the file path fixed at construction. Every value is stored as text. Each typed getter reads the
 * string first and parses it only when it is non-empty, falling back to the caller's default
 * otherwise. The generic overloads store and parse enum names.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using static Win32.Kernel32;

namespace AlvaLix.Util
{
    public class IniConfigManager
    {
        /// <summary>
        /// Passed unchanged to every profile call; a name without a directory is looked up by those
        /// functions in the Windows directory.
        /// </summary>
        private string iniPath;
        public IniConfigManager(string iniPath)
        {
            this.iniPath = iniPath;
        }

        public bool ExistsFile()
        {
            return File.Exists(iniPath);
        }

        #region Set
        public void SetItem(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, iniPath);
        }

        /// <summary>
        /// Non-generic overloads win over SetItem&lt;T&gt; for int, float, bool, DateTime and
        /// string, so the generic version is only reached for other types.
        /// </summary>
        public void SetItem(string section, string key, int value)
        {
            WritePrivateProfileString(section, key, value.ToString(), iniPath);
        }
        /// <summary>
        /// Formats with the current culture, so a float can be written with a comma as the decimal
        /// separator. It only reads back the same way under that culture, because float.Parse also
        /// uses the current culture.
        /// </summary>
        public void SetItem(string section, string key, float value)
        {
            WritePrivateProfileString(section, key, value.ToString(), iniPath);
        }
        public void SetItem(string section, string key, bool value)
        {
            WritePrivateProfileString(section, key, value.ToString(), iniPath);
        }
        public void SetItem(string section, string key, DateTime value)
        {
            // This fixed layout is one that DateTime.Parse in the matching getter can read back.
            WritePrivateProfileString(section, key, value.ToString("yyyy-MM-dd HH:mm:ss"), iniPath);
        }
        public void SetItem<T>(string section, string key, T value)
        {
            // Enum.GetName returns null for a value that has no name of its own, such as a flag
            // combination. A non-enum T throws.
            SetItem(section, key, Enum.GetName(typeof(T), value));
        }
        #endregion

        #region Get
        public string GetItem(string section, string key)
        {
            // The cast picks the string overload; without it, null would not choose between the
            // typed overloads.
            return GetItem(section, key, (string)null);
        }
        public string GetItem(string section, string key, string defalutValue)
        {
            // Values longer than the buffer come back cut short.
            const int bufferCapacity = 500;
            StringBuilder SB = new StringBuilder(bufferCapacity);
            // A null default turns into an empty string, so a missing key and an empty value both
            // read as "".
            GetPrivateProfileString(section, key, defalutValue ?? string.Empty, SB, bufferCapacity, iniPath);
            return SB.ToString();
        }

        /// <summary>
        /// A missing or empty value returns defaultValue. Text that is present but not a number
        /// throws from int.Parse instead of falling back.
        /// </summary>
        public int GetItem(string section, string key, int defaultValue)
        {
            int result = defaultValue;
            string tempStr = GetItem(section, key);
            if (!string.IsNullOrEmpty(tempStr))
            {
                result = int.Parse(tempStr);
            }

            return result;
        }

        public float GetItem(string section, string key, float defaultValue)
        {
            float result = defaultValue;
            string tempStr = GetItem(section, key);
            if (!string.IsNullOrEmpty(tempStr))
            {
                result = float.Parse(tempStr);
            }

            return result;
        }

        public bool GetItem(string section, string key, bool defaultValue)
        {
            bool result = defaultValue;
            string tempStr = GetItem(section, key);
            if (!string.IsNullOrEmpty(tempStr))
            {
                // bool.Parse ignores case, so the "True" and "False" that SetItem writes read back
                // correctly.
                result = bool.Parse(tempStr);
            }

            return result;
        }

        public DateTime GetItem(string section, string key, DateTime defaultValue)
        {
            DateTime result = defaultValue;
            string tempStr = GetItem(section, key);
            if (!string.IsNullOrEmpty(tempStr))
            {
                result = DateTime.Parse(tempStr);
            }

            return result;
        }

        public T GetItem<T>(string section, string key, T defaultValue)
        {
            T result = defaultValue;
            string tempStr = GetItem(section, key);
            if (!string.IsNullOrEmpty(tempStr))
            {
                // Enum.Parse accepts a member name or a number string. A name that does not match
                // throws, because the match is case-sensitive here.
                result = (T)Enum.Parse(typeof(T), tempStr);
            }
            return result;
        }
        #endregion
    }
}
