using System;

namespace SyviZo.Interface
{
    /// <summary>
    /// 呈现界面接口
    /// </summary>
    public interface IUserinterface : IPlugin, IDisposable
    {
        /// <summary>
        /// 呈现呈现
        /// </summary>
        void Render();
    }
}
