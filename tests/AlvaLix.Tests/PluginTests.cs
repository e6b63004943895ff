/*
 * Tests the plug-in loader using this test assembly as the plug-in. PluginDomain copies the
 * assembly to plugins/Demo.dll, writes an appSettings config that names a menu plug-in and an
 * authentication plug-in, and creates an AppDomain that uses that config. One test loads the menu
 * plug-in into a context menu and clicks its item, whose handler reports the item's text and
 * contact. The other runs an application whose authentication says no and captures the refusal
 * message. The Demo types supply the plug-in side: a menu class, a click handler, a refusing
 * authentication, and application info with its adapter.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PluginImplUtil;
using SyviZo.Interface;
using Xunit;

namespace AlvaLix.Tests
{
    /// <summary>
    /// Plug-ins read the program's appSettings, so each test runs in an AppDomain with its own config;
    /// this test assembly, copied to plugins/Demo.dll, is the plug-in (namespace Demo below).
    /// </summary>
    public class PluginTests
    {
        private static AppDomain PluginDomain()
        {
            string bin = Path.GetDirectoryName(typeof(PluginTests).Assembly.Location) + "/";
            Directory.CreateDirectory(bin + "plugins");
            // The test assembly itself is the plug-in, and overwriting lets the test run again.
            File.Copy(typeof(PluginTests).Assembly.Location, bin + "plugins/Demo.dll", true);
            string config = Path.GetTempFileName();
            // Keys and values alternate in the array. Even positions become the opening of an add
            // element with its key, and odd positions become its value and closing, so
            // "Demo_Toolstrip", "DemoMenu" becomes an add element with key Demo_ToolStrip and
            // value DemoMenu.
            File.WriteAllText(config, "<configuration><appSettings>" + string.Concat(new[] {
                "UserinterfacePlugin_MenuDemo", bin + "plugins\\Demo.dll", "Demo_ToolStripType", "System.Windows.Forms.ContextMenuStrip",
                "Demo_ToolStrip", "DemoMenu", "Demo_ToolStripName", "demoItem", "Demo_ToolStripText", "Demo",
                "Demo_EventType", "System.EventHandler", "Demo_EventClass", "Demo.Handlers", "Demo_Event", "OnClick",
                "Demo_EventName", "Click", "AuthPlugin_AppInfoDemo", "plugins/Demo.dll" }
                .Select((s, i) => i % 2 == 0 ? "<add key=\"" + s + "\" " : "value=\"" + s + "\"/>")) + "</appSettings></configuration>");
            // The new domain's base directory is the test folder and its config is the temp file,
            // so the loader reads these appSettings rather than the test runner's.
            return AppDomain.CreateDomain("plugins", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = config });
        }

        [Fact]
        public void ConfiguredMenuPluginAddsItsItemToTheContactMenuAndItsHandlerGetsTheContact()
        {
            AppDomain domain = PluginDomain();
            domain.DoCallBack(OpenContactMenuAndClickPluginItem);
            // The menu's Tag, zhangsan, must reach the handler as the item's Contactor.
            Assert.Equal("Demo|zhangsan", domain.GetData("clicked"));
            AppDomain.Unload(domain);
        }

        private static void OpenContactMenuAndClickPluginItem()
        {
            ContextMenuStrip menu = new ContextMenuStrip { Tag = "zhangsan" };
            Commons.LoadUserinterfacePlugins(menu);
            // The item is found by the name set in Demo_ToolStripName and clicked to fire the
            // configured handler.
            menu.Items["demoItem"].PerformClick();
        }

        [Fact]
        public void ApplicationIsRefusedWhenItsAuthenticationPluginSaysNo()
        {
            AppDomain domain = PluginDomain();
            domain.DoCallBack(RunAppNeedingAuthentication);
            Assert.Contains("未通过验证", (string)domain.GetData("refused"));
            AppDomain.Unload(domain);
        }

        private static void RunAppNeedingAuthentication()
        {
            var info = new Demo.AppInfo { PluginKey = "AppInfoDemo", ExeInfo = new ActionInfo("/nonexistent/app", true, "") };
            // Only ApplicationException is caught. Any other exception escapes DoCallBack and
            // fails the test, and if nothing is thrown "refused" stays unset and the Contains
            // check fails.
            try { new ApplicationClass("AppInfoDemo", "Demo", "Demo.AppInfo", new Demo.Adapter(info)).Action(); }
            catch (PluginImplUtil.ApplicationException ex) { AppDomain.CurrentDomain.SetData("refused", ex.Message); }
        }
    }
}

namespace Demo
{
    public class Menu : UserinterfaceClass
    {
        public Menu(string pluginKey) : base(pluginKey) { }
    }

    public static class Handlers
    {
        /// <summary>
        /// Named by Demo_EventClass and Demo_Event; the sender is the plug-in's menu item.
        /// </summary>
        public static void OnClick(object sender, EventArgs e)
        {
            PluginToolStripItem item = (PluginToolStripItem)sender;
            AppDomain.CurrentDomain.SetData("clicked", item.Text + "|" + item.Contactor);
        }
    }

    public class Auth : IAuthentication
    {
        public Auth(string arguments) { }
        public string PluginKey { get; set; }
        public string PluginName { get; set; }
        /// <summary>
        /// Always refuses, which the application test relies on.
        /// </summary>
        public bool Authentication() { return false; }
        public void Dispose() { }
    }

    public class AppInfo : IApplicationInfo
    {
        public string PluginKey { get; set; }
        public string PluginName { get; set; }
        public IAuthentication Auth { get; set; }
        public IActionInfo ExeInfo { get; set; }
        public void Dispose() { }
    }

    public class Adapter : ApplicationAdapter
    {
        /// <summary>
        /// Passes "Demo" and the application info to the base adapter; the null and true arguments
        /// are kept as the tests use them.
        /// </summary>
        public Adapter(IApplicationInfo app) : base("Demo", app, null, true) { }
        public override void Dispose() { }
    }
}
