/*
 * Base contract that gives each plugin a key string and a name string.
 */
namespace SyviZo.Interface
{
    /// <summary>
    /// 插件超类
    /// </summary>
    public interface IPlugin
    {
        string PluginKey { get; set; }
        string PluginName { get; set; }
    }
}
