using System;

namespace AlvaLix.Common
{
    /// <summary>
    /// 产品信息
    /// </summary>
    public static class ApplicationInfo
    {
        public static readonly string ProductName = "AlvaLix";

        /// <summary>
        /// Static initializers run in text order, so ProductName must stay above this line or Title
        /// would be null.
        /// </summary>
        public static readonly string Title = ProductName;

        public static Version ProductVersion
        {
            get { return typeof(ApplicationInfo).Assembly.GetName().Version; }
        }
    }
}
