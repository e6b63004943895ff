/*
 * Re-reads designer resources for a chosen culture and applies them down a control tree. The walk
 * goes through Controls and, for tool strips, through their Items at every drop-down level.
 * SetLanguage does not change CurrentLanguage; each overload takes the culture as an argument.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace AlvaLix.Common
{
    /// <summary>
    /// 界面语言：把某一类型的 .resx 资源按语言重新应用到控件及其子控件、菜单项上。
    /// </summary>
    public static class LanguageManager
    {
        private static CultureInfo currentLanguage = new CultureInfo("zh-CN");

        public static CultureInfo CurrentLanguage
        {
            get { return currentLanguage; }
            // A null assignment falls back to the invariant culture, so the getter never returns
            // null.
            set { currentLanguage = value ?? CultureInfo.InvariantCulture; }
        }

        public static string CurrentLanguageName
        {
            get { return currentLanguage.Name; }
        }

        public static void SetLanguage(CultureInfo language, Control control)
        {
            SetLanguage(language, control, control.GetType());
        }

        public static void SetLanguage(CultureInfo language, Control control, Type type)
        {
            SetLanguage(language, control, new ComponentResourceManager(type));
        }

        public static void SetLanguage(CultureInfo language, Control control, ComponentResourceManager resources)
        {
            // The catch covers the whole walk, so a missing resource partway through leaves the
            // earlier controls already updated.
            try
            {
                // Resources of the control's own type address the root as "$this", the designer's
                // key for the component itself. Resources taken from another type address the
                // control by its Name.
                string name = resources.BaseName == control.GetType().FullName ? "$this" : control.Name;
                Apply(resources, language, control, name);
            }
            catch (MissingManifestResourceException)
            {
                // 该类型没有资源：保持设计器中的文字
            }
        }

        private static void Apply(ComponentResourceManager resources, CultureInfo language, Control control, string name)
        {
            resources.ApplyResources(control, name, language);
            foreach (Control child in control.Controls)
            {
                // Each child is looked up under its own Name in the same resource set.
                Apply(resources, language, child, child.Name);
            }
            ToolStrip strip = control as ToolStrip;
            if (strip != null)
            {
                Apply(resources, language, strip.Items);
            }
        }

        private static void Apply(ComponentResourceManager resources, CultureInfo language, ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                resources.ApplyResources(item, item.Name, language);
                ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
                if (dropDown != null)
                {
                    Apply(resources, language, dropDown.DropDownItems);
                }
            }
        }
    }
}
