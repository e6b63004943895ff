using System;
using System.Collections.Generic;

/// <summary>
/// 定义消息插件接口 -send-> IMessage -拓展-> IXXXMessage 它将插件标准化接口使得轻松使用插件
/// </summary>
namespace SyviZo.Interface
{
    public interface IMessageInfo : IPlugin, IDisposable
    {
        /// <summary>
        /// The list is settable and mutable; nothing here guarantees it is non-null.
        /// </summary>
        List<IMessageModel> Messages { get; set; }
        string From { get; set; }
    }
}
