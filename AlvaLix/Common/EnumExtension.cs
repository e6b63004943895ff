/*
 * An extension method usable on any enum value. Each call makes a resource lookup first and falls
 * back to reflection only when that lookup misses.
 */
using System;
using System.ComponentModel;
using AlvaLix.Resource.Properties;

namespace AlvaLix.Common
{
    /// <summary>
    /// 枚举值的显示文字：资源串“类型名_值名”（按当前界面语言），其次是 Description 特性，最后是值名
    /// </summary>
    public static class EnumExtension
    {
        public static string GetDescription(this Enum value)
        {
            string name = value.ToString();
            // For example, Sex.Female looks up "Sex_Female". No culture is passed, so the resource
            // manager uses the current UI culture.
            string text = Resources.ResourceManager.GetString(value.GetType().Name + "_" + name);
            if (text != null)
            {
                return text;
            }
            // Combined flag values and unnamed numbers print as "A, B" or as digits. They find no
            // field and are returned as that text.
            System.Reflection.FieldInfo field = value.GetType().GetField(name);
            DescriptionAttribute attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute != null ? attribute.Description : name;
        }
    }
}
