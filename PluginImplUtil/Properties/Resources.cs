using System.Drawing;
using System.Resources;

namespace PluginImplUtil.Properties
{
    /// <summary>
    /// Resources.resx 中的资源
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            // Created on first use; a wrong base name makes GetObject throw.
            get { return resourceMan ?? (resourceMan = new ResourceManager("PluginImplUtil.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static Icon logo
        {
            // Returns null without a "logo" entry, and MessageForm calls ToBitmap on it while
            // initialising fields.
            get { return (Icon)ResourceManager.GetObject("logo"); }
        }
    }
}
