/*
 * Holds a plugin's key, name and argument array behind the IClass interface, together with a
 * prefix and two suffix strings that live in static fields shared by every instance and can be
 * replaced through static properties. The constructor fills the instance fields, and Dispose drops
 * the argument array and then forces a garbage collection.
 */
using System;
using SyviZo.Interface;


namespace PluginImplUtil
{
    public class CustomClass : IClass
    {
        /// <summary>
        /// Static, so assigning through the setter changes the value for all instances and later
        /// readers.
        /// </summary>
        private static string pluginPrefix = "ClassPlugin_";
        private static string pluginSuffix_ClassName = "_ClassName";
        private static string pluginSuffix_Arguments = "_Arguments";

        private object[] arguments;
        private string pluginKey;
        private string pluginName;

        public static string PluginSuffix_ClassName
        {
            set { pluginSuffix_ClassName = value; }
            get { return pluginSuffix_ClassName; }
        }

        public static string PluginSuffix_Arguments
        {
            set { pluginSuffix_Arguments = value; }
            get { return pluginSuffix_Arguments; }
        }

        public static string PluginPrefix
        {
            set { pluginPrefix = value; }
            get { return pluginPrefix; }
        }

        public object[] Arguments
        {
            set { arguments = value; }
            get { return arguments; }
        }

        /// <summary>
        /// Stores each value as given, without checks, so nulls are accepted; the array reference
        /// is kept, not copied.
        /// </summary>
        public CustomClass(string pluginKey, string pluginName, object[] arguments)
        {
            this.pluginKey = pluginKey;
            this.pluginName = pluginName;
            this.arguments = arguments;
        }

        #region IClass Members
        public string PluginKey
        {
            set { pluginKey = value; }
            get { return pluginKey; }
        }
        public string PluginName
        {
            set { pluginName = value; }
            get { return pluginName; }
        }
        public void Dispose()
        {

            if (arguments != null)
            {
                arguments = null;
            }
            // Runs even when arguments was already null, so repeated Dispose calls each trigger a
            // full collection.
            GC.Collect();
        }
        #endregion
    }
}
