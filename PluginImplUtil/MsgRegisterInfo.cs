using System;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 消息插件的注册信息
    /// </summary>
    [Serializable]
    public class MsgRegisterInfo : IRegisterInfo
    {
        public string PluginKey { get; set; }
        public string PluginPath { get; set; }
        public bool IsWeb { get; set; }
        public string MessageSource { get; set; }
        public string DefaultMessageSource { get; set; }

        /// <summary>
        /// Values are stored as given, with no null or empty checks.
        /// </summary>
        public MsgRegisterInfo(string pluginKey, string pluginPath, bool isWeb, string messageSource, string defaultMessageSource)
        {
            PluginKey = pluginKey;
            PluginPath = pluginPath;
            IsWeb = isWeb;
            MessageSource = messageSource;
            DefaultMessageSource = defaultMessageSource;
        }
    }

    /// <summary>
    /// 自定义类插件的注册信息
    /// </summary>
    [Serializable]
    public class ClassRegisterInfo : IRegisterInfo
    {
        public string PluginKey { get; set; }
        public string PluginPath { get; set; }
        public string ClassName { get; set; }
        public object[] Arguments { get; set; }

        /// <summary>
        /// Arguments are stored by reference. For serialization every element must itself be
        /// serializable, or serializing this object throws.
        /// </summary>
        public ClassRegisterInfo(string pluginKey, string pluginPath, string className, object[] arguments)
        {
            PluginKey = pluginKey;
            PluginPath = pluginPath;
            ClassName = className;
            Arguments = arguments;
        }
    }
}
