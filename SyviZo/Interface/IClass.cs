using System;

namespace SyviZo.Interface
{
    /// <summary>
    /// 自定义类插件
    /// </summary>
    public interface IClass : IPlugin, IDisposable
    {
    }
}
