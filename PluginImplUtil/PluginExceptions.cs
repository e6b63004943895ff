namespace PluginImplUtil
{
    /// <summary>
    /// 插件执行时的错误，Source 为出错的插件类
    /// </summary>
    public class ApplicationException : System.ApplicationException
    {
        /// <summary>
        /// This class hides System.ApplicationException inside this namespace. Source is replaced
        /// by the plugin class name passed in.
        /// </summary>
        public ApplicationException(string message, string source) : base(message) { Source = source; }
    }

    public class MessageException : ApplicationException
    {
        public MessageException(string message, string source) : base(message, source) { }
    }

    public class UserinterfaceException : ApplicationException
    {
        public UserinterfaceException(string message, string source) : base(message, source) { }
    }
}
