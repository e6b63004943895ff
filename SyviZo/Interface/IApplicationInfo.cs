using System;

namespace SyviZo.Interface
{
    /// <summary>
    /// 这个其实可以管理所有的内容 应用插件 UI插件 消息插件的管理 包括安装删除等
    /// </summary>
    public interface IApplicationInfo : IPlugin, IDisposable
    {
        /// <summary>
        /// Both members are settable, so either may be replaced after construction.
        /// </summary>
        IAuthentication Auth { get; set; }
        IActionInfo ExeInfo { get; set; }
    }
}
