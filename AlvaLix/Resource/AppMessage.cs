using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using AlvaLix.Common;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Resource
{
    /// <summary>
    /// 取得当前语言的消息：参数可以是资源名，也可以是资源表中的中文消息文本；都不是时返回 null。
    /// </summary>
    public static class AppMessage
    {
        private static Dictionary<string, string> namesByText;

        public static string GetMessage(string text)
        {
            if (text == null)
            {
                return null;
            }
            if (namesByText == null)
            {
                Dictionary<string, string> names = new Dictionary<string, string>();
                foreach (DictionaryEntry entry in Resources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, true))
                {
                    string value = entry.Value as string;
                    if (value != null && !names.ContainsKey(value))
                    {
                        names.Add(value, (string)entry.Key);
                    }
                }
                namesByText = names;
            }
            string name;
            return Resources.ResourceManager.GetString(namesByText.TryGetValue(text, out name) ? name : text, LanguageManager.CurrentLanguage);
        }
    }
}
