using System.Windows.Forms;
using System.Drawing;

namespace SyviZo.Interface
{
    /// <summary>
    /// image defaults to null, so implementers must cope without one. pluginObj is untyped, while
    /// AddPlugin and RemovePlugin take a Control.
    /// </summary>
    public interface IAppForm
    {
        /// <summary>
        /// 刷新应用
        /// </summary>
        void RefreshApplicationPlugins();


        /// <summary>
        /// 添加应用插件之前的检查
        /// </summary>
        /// <param name="appName">插件应用的名字</param>
        /// <param name="pluginKey">插件的CODE</param>
        /// <param name="pluginObj">插件对象</param>
        void ReadyToAddApplicationPlugins(string appName, string pluginKey, object pluginObj, Image image = null);
        /// <summary>
        /// 添加应用插件的响应
        /// </summary>
        /// <param name="c">对象</param>
        void AddedApplicationPlugins(Control c);


        /// <summary>
        /// 添加一个应用插件
        /// </summary>
        /// <param name="c">应用插件控件</param>
        void AddPlugin(Control c);
        /// <summary>
        /// 删除一个应用插件
        /// </summary>
        /// <param name="c">应用插件控件</param>
        void RemovePlugin(Control c);
    }
}
