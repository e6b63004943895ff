/*
 * Registration data: a control exposes a plugin prefix and a validity flag, and its info holds the
 * key and path it registers.
 */
namespace SyviZo.Interface
{
    public interface IRegisterControl
    {
        string PluginPrefix { get; }

        IRegisterInfo RegInfo { get; set; }

        bool IsValid { get; }
    }

    public interface IRegisterInfo
    {
        string PluginKey { get; set; }

        string PluginPath { get; set; }
    }
}
