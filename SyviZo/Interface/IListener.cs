using System;

namespace SyviZo.Interface
{
    /// <summary>
    /// Target is settable, so it may change between Listen calls and IsListening toggles.
    /// </summary>
    public interface IListener : IPlugin, IDisposable
    {
        /// <summary>
        /// 监听目标
        /// </summary>
        string Target { get; set; }
        /// <summary>
        /// 开始或暂停监听
        /// </summary>
        bool IsListening { get; set; }
        /// <summary>
        /// 开始或暂停监听
        /// </summary>
        void  Listen();
    }
}
