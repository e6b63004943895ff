using System.Windows.Forms;
using SyviZo.Engine;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 插件菜单类
    /// </summary>
    public class PluginToolStripItem : ToolStripMenuItem
    {
        /// <summary>
        /// 联系人
        /// </summary>
        private string contactor;
        /// <summary>
        /// 获取或设置联系人
        /// </summary>
        public string Contactor
        {
            get { return contactor; }
            set { contactor = value; }
        }
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public PluginToolStripItem() { }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="text">显示文本</param>
        public PluginToolStripItem(string name, string text)
            : base(text, null, null, name)
        {
        }
        /// <summary>
        /// 返回显示文本
        /// </summary>
        public override string ToString()
        {
            // This always returns the same fixed caption, whatever Text or Name were given. The
            // two-argument constructor passes them to the base item in its (text, image, onClick,
            // name) order.
            return "视频会议...";
        }
    }
}
