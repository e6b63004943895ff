using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 串行化保存的界面对象（菜单容器与列表控件）
    /// </summary>
    [Serializable]
    public class UIObject : IUIObject
    {
        public string PluginKey { get; set; }
        public string PluginName { get; set; }
        public List<ToolStrip> Containers { get; set; } = new List<ToolStrip>();
        public List<ListControl> Lists { get; set; } = new List<ListControl>();

        /// <summary>
        /// Only empties the lists; the ToolStrips and ListControls themselves are not disposed.
        /// </summary>
        public void Dispose()
        {
            Containers.Clear();
            Lists.Clear();
        }
    }
}
