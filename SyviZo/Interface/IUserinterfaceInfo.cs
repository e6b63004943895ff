/*
 * Describes a user interface plugin by its full class name, together with the same ToolStrip
 * container list and ListControl list that IUIObject exposes, plus the IPlugin key and name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyviZo.Interface
{
    public interface IUserinterfaceInfo : IPlugin, IDisposable
    {
        /// <summary>
        /// 类全名
        /// </summary>
        string ClassFullName { get; set; }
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
