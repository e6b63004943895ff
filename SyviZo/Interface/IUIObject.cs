/*
 * UI plugin that holds lists of ToolStrip containers and ListControl displays, and carries the
 * IPlugin key and name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyviZo.Interface
{
    public interface IUIObject : IPlugin, IDisposable
    {
        /// <summary>
        /// 容器
        /// </summary>
        List<ToolStrip> Containers { get; set; }

        /// <summary>
        /// 呈现
        /// </summary>
        List<ListControl> Lists { get; set; }
    }
}
