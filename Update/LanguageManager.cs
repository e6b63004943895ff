using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Update
{
    /// <summary>
    /// The updater's language (zh-CN, zh-TW or en-US, as the program's satellite folders) and its form localization.
    /// </summary>
    public static class LanguageManager
    {
        public static CultureInfo CurrentLanguage { get; private set; }

        public static string CurrentLanguageName
        {
            get { return CurrentLanguage.Name; }
        }

        public static void SetCurrentLanguage(string name)
        {
            CurrentLanguage = new CultureInfo(name.StartsWith("en") ? "en-US" : name == "zh-TW" || name == "zh-HK" ? "zh-TW" : "zh-CN");
        }

        public static void SetLanguage(CultureInfo language, Control form, Type type)
        {
            Apply(new ComponentResourceManager(type), form, "$this", language);
        }

        private static void Apply(ComponentResourceManager resources, Control control, string name, CultureInfo language)
        {
            resources.ApplyResources(control, name, language);
            foreach (Control child in control.Controls)
            {
                Apply(resources, child, child.Name, language);
            }
        }
    }

    public static class AppMessage
    {
        /// <summary>
        /// A resource text with its written "\n" turned into line breaks.
        /// </summary>
        public static string GetMessage(string text)
        {
            return text.Replace("\\n", Environment.NewLine);
        }
    }
}
