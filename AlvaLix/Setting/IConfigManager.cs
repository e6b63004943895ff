/*
 * Reads and writes string settings by key, with or without a section name.
 */
namespace AlvaLix.Setting
{
    public interface IConfigManager
    {
        void SetItem(string section,string key,string value);
        /// <summary>
        /// These key-only overloads take no section argument.
        /// </summary>
        void SetItem(string key, string value);
        string GetItem(string section, string key);
        string GetItem(string key);
    }
}
