using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyviZo.Engine;
using SyviZo.Interface;

namespace PluginImplUtil
{
    public delegate void LoadContainersHandler(List<ToolStrip> containers, Form form);
    public delegate void LoadContainersHandlerControl(List<ToolStrip> containers, Control control);
    public delegate void LoadListControlsHandler(List<ListControl> lists, Form form, List<string> exist);
    public delegate void LoadListControlsHandlerControl(List<ListControl> lists, Control control, List<string> exist);

    /// <summary>
    /// 界面插件基类：插件程序集中的 Menu / List 类继承它
    /// </summary>
    public class UserinterfaceClass : IUserinterface
    {
        /// <summary>
        /// Static, so a change applies to every instance in the app domain.
        /// </summary>
        public static string PluginPrefix { get; set; } = "UserinterfacePlugin_";
        public static string PluginSuffix_Menu { get; set; } = "_Menu";
        public static string PluginSuffix_List { get; set; } = "_List";
        public static string PluginMid_MenuObject { get; set; } = "_MenuObject";

        public string PluginKey { get; set; }
        public string PluginName { get; set; }
        public Control ThisControl { get; set; }
        public Form ThisForm { get; set; }
        /// <summary>
        /// LoadContainersHandler 或 LoadContainersHandlerControl
        /// </summary>
        public Delegate Containers { get; set; }
        /// <summary>
        /// LoadListControlsHandler 或 LoadListControlsHandlerControl
        /// </summary>
        public Delegate ListControls { get; set; }

        public UserinterfaceClass(string pluginKey)
        {
            PluginKey = pluginKey;
        }

        /// <summary>
        /// 按配置新建菜单容器和列表控件，挂上事件，再交宿主放进它的界面
        /// </summary>
        public virtual void Render()
        {
            UserinterfaceInfo ui = new UserinterfaceInfo(PluginKey) { PluginName = PluginName };
            List<AppSetting> strips = Commons.GetToolStripsConfig(), lists = Commons.GetListControlsConfig();
            foreach (AppSetting s in strips)
            {
                // An unknown type name falls back to ToolStrip. A configured type must derive from
                // ToolStrip and have a parameterless constructor, or this line throws.
                ToolStrip ts = (ToolStrip)Activator.CreateInstance(Commons.GetTypeByFullNameInCurrentAppDomain(s.Value) ?? typeof(ToolStrip));
                // Takes the first child whose key ends with the suffix; with none, Name stays
                // null.
                ts.Name = s.Children.Find(c => c.Key.EndsWith(Commons.ToolStrip_SuffixToolStrip))?.Value;
                ui.Containers.Add(ts);
            }
            foreach (AppSetting s in lists)
            {
                // Same rules as for strips, with ListBox as the fallback.
                ListControl lc = (ListControl)Activator.CreateInstance(Commons.GetTypeByFullNameInCurrentAppDomain(s.Value) ?? typeof(ListBox));
                lc.Name = s.Children.Find(c => c.Key.EndsWith(Commons.ListControl_SuffixListControl))?.Value;
                ui.Lists.Add(lc);
            }
            // Handlers and items are attached before the host receives the controls.
            Commons.SetContainers(ui, strips);
            Commons.SetItemLists(ui, lists);
            // ThisControl wins over ThisForm. With neither set, everything built above is dropped.
            // Pick the Control or Form delegate variant to match.
            object target = (object)ThisControl ?? ThisForm;
            if (target == null) return;
            if (Containers != null) Containers.InvokeMethod(ui.Containers, target);
            // The exist list always starts empty on each render.
            if (ListControls != null) ListControls.InvokeMethod(ui.Lists, target, new List<string>());
        }

        public virtual void Dispose()
        {
            // Releases nothing itself; it only forces a collection.
            GC.Collect();
        }
    }
}
