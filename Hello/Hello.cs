using System;
using System.Windows.Forms;
using PluginImplUtil;

namespace Hello
{
    /// <summary>
    /// The plug-in's menu; Render() adds the configured items to the contact's menu.
    /// </summary>
    public class Menu : UserinterfaceClass
    {
        public Menu(string pluginKey) : base(pluginKey) { }
    }

    public static class Handlers
    {
        public static void OnClick(object sender, EventArgs e)
        {
            MessageBox.Show("Hello, " + ((PluginToolStripItem)sender).Contactor + "!", "Hello");
        }
    }
}
