namespace PluginImplUtil
{
    /// <summary>
    /// 插件配置键的类别（键中第一个“_”之前的部分）
    /// </summary>
    public static class PluginOfType
    {
        /// <summary>
        /// Each value must equal the text before the first underscore of a config key.
        /// </summary>
        public const string ApplicationPlugin = "ApplicationPlugin";
        public const string MessagePlugin = "MessagePlugin";
        public const string AuthPlugin = "AuthPlugin";
        public const string UserinterfacePlugin = "UserinterfacePlugin";
        public const string ClassPlugin = "ClassPlugin";
    }
}
