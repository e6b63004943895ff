using System;

namespace SyviZo.Interface
{
    /// <summary>
    /// 消息由多种 需要建立一个消息插件超类，接收特性的消息
    /// </summary>
    public interface IMessage : IPlugin, IDisposable
    {
        /// <summary>
        /// Build has no parameters or result; any input or output lives in the implementer.
        /// </summary>
        void Build();
    }
}
