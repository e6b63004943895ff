/*
 * Plugin whose Authentication call returns true when authorization is granted.
 */
using System;

namespace SyviZo.Interface
{
    public interface IAuthentication : IPlugin, IDisposable
    {
        /// <summary>
        /// 授权
        /// </summary>
        /// <returns>授权状态true</returns>
        bool Authentication();
    }
}
