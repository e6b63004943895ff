/*
 * Plugin that holds argument values alongside an array of their types.
 */
using System;

namespace SyviZo.Interface
{
    public interface IArgsObject : IPlugin, IDisposable
    {
        Type[] Types { get; set; }
        object[] Arguments { get; set; }
    }
}
