/*
 * Serializable argument holder passed as an IArgsObject. It holds an array of argument types and
 * an array of argument values. Its plugin key and name fall back to "ArgsObject" when unset.
 */
using System;
using SyviZo.Interface;

namespace PluginImplUtil
{
    [Serializable] //告诉Remoting系统该对象是你要序列化的对象
    public class ArgsObject : IArgsObject
    {
        private Type[] types;
        private object[] arguments;
        string pluginKey, pluginName;

        public ArgsObject() { }

        public ArgsObject(string pluginName) { this.pluginName = pluginName; }

        /// <summary>
        /// 参数类型数组
        /// </summary>
        public Type[] Types
        {
            get { return types; }
            set { types = value; }
        }
        /// <summary>
        /// 参数值数组
        /// </summary>
        public object[] Arguments
        {
            get { return arguments; }
            set { arguments = value; }
        }


        #region IPlugin 成员

        public string PluginKey
        {
            // The ?? fallback means an object built with either constructor never reports a null
            // key; the name getter below works the same way.
            get { return pluginKey ?? "ArgsObject"; }
            set { pluginKey = value; }
        }

        public string PluginName
        {
            get { return pluginName ?? "ArgsObject"; }
            set { pluginName = value; }
        }

        public void Dispose()
        {
            // Only the values array is released; the Types array stays set.
            if (arguments != null) arguments = null;
            GC.Collect();
        }

        #endregion
    }
}
