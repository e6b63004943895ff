/*
 * Application plugin that carries an image and runs through a parameterless Action.
 */
using System;
using System.Drawing;

namespace SyviZo.Interface
{
    public interface IApplication : IPlugin, IDisposable
    {
        Image Image { get; set; }
        void Action();
    }
}
