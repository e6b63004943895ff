/*
 * Reads plugin registrations from application settings and turns them into working parts of a
 * WinForms host. These parts are application launchers, packed executables unpacked beside the
 * program, message and custom-class plugins, and UI plugins whose menu items and list data are
 * merged into the host's ToolStrips and ListControls. Settings follow a stem-plus-suffix scheme: a
 * prefixed key names a plugin and holds its assembly path, and sibling keys made of the plugin key
 * plus one of the suffix constants hold its options. The Load methods walk
 * Common.GetConfigAllKeys, read those siblings, resolve brace-wrapped argument expressions through
 * GetArgument, build objects with PluginFactory and hand them to caller delegates. UI plugins call
 * back into LoadContainers and LoadListControls through handler delegates when they render. The
 * rest are reflection lookups, image and object[] Base64 conversion, and GetRegisterInfo, which
 * maps one setting and its children to a registration object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using SyviZo.Engine;
using SyviZo.Interface;
using System.Drawing;
using System.IO;

namespace PluginImplUtil
{
    /// <summary>
    /// All members are static, and the WebForm property is the only shared state. Every Load call
    /// therefore rereads configuration and creates its own PluginFactory.
    /// </summary>
    public static class Commons
    {
        #region 窗体UI控件常量
        /// <summary>
        /// Key suffixes for UI plugin settings: a setting's key is its owner's stem plus one of
        /// these. Matching mostly uses EndsWith. _Data is matched with Contains, so several
        /// numbered data keys can belong to one item.
        /// </summary>
        public const string UI_SuffixEventType = "_EventType";
        public const string UI_SuffixEventClass = "_EventClass";
        public const string UI_SuffixEventName = "_EventName";
        public const string UI_SuffixEvent = "_Event";
        public const string UI_SuffixEventArgs = "_EventArgs";
        public const string UI_SuffixData = "_Data";
        /// <summary>
        /// A key ending in _ListControlType marks a list plugin entry (see GetListControlsConfig).
        /// Its _ListControl sibling holds a value of the form "FormClass:control.path", which is
        /// split on ':' and then on '.' by the list loaders.
        /// </summary>
        public const string ListControl_SuffixListControlType = "_ListControlType";
        public const string ListControl_SuffixListControl = "_ListControl";
        /// <summary>
        /// _ToolStripType marks a menu entry. _ToolStrip holds "FormClass:control.path" and must
        /// equal the Name of the host container exactly. _ToolStripName and _ToolStripIndex give
        /// the item to move and its position. _ToolStripItem keys name a menu item whose drop-down
        /// entries are merged.
        /// </summary>
        public const string ToolStrip_SuffixToolStripType = "_ToolStripType";
        public const string ToolStrip_SuffixToolStrip = "_ToolStrip";
        public const string ToolStrip_SuffixToolStripName = "_ToolStripName";
        public const string ToolStrip_SuffixToolStripText = "_ToolStripText";
        public const string ToolStrip_SuffixToolStripIndex = "_ToolStripIndex";
        /// <summary>
        /// Suffixes for sub-item children read by SetContainers. _Name and _Image have the same
        /// values as the App_ and PackApp_ name and image suffixes, so all of them find the same
        /// keys.
        /// </summary>
        public const string ToolStrip_SuffixName = "_Name";
        public const string ToolStrip_SuffixImage = "_Image";
        public const string ToolStrip_SuffixToolStripItem = "_ToolStripItem";
        public const string ToolStrip_SuffixType = "_Type";
        public const string ToolStrip_SuffixText = "_Text";
        public const string ToolStrip_SuffixIndex = "_Index";
        #endregion

        #region 自定义类型常量
        /// <summary>
        /// Custom-class settings. The _Arguments value is a compressed Base64 string that
        /// GetObjectsByBytes turns back into an object[].
        /// </summary>
        public const string CustomClass_SuffixClassName = "_ClassName";
        public const string CustomClass_SuffixArguments = "_Arguments";
        #endregion

        #region 验证类型常量
        /// <summary>
        /// Read by the authentication branch of GetRegisterInfo; _NeedAuth counts as true only for
        /// the exact value "1".
        /// </summary>
        public const string Auth_SuffixNeedAuth = "_NeedAuth";
        public const string Auth_SuffixUsername = "_Username";
        public const string Auth_SuffixPassword = "_Password";
        #endregion

        #region 消息类型常量
        /// <summary>
        /// Read by the message branch of GetRegisterInfo; _IsWeb counts as true only for the exact
        /// value "1".
        /// </summary>
        public const string Msg_SuffixIsWeb = "_IsWeb";
        public const string Msg_SuffixMessageSource = "_MessageSource";
        public const string Msg_SuffixDefaultMessageSource = "_DefaultMessageSource";
        #endregion

        #region 应用类型常量
        /// <summary>
        /// Packed-program settings. _Rar is an archive path relative to the base directory, _Dir is
        /// the folder it is unpacked into, and _ExeFile is the file started from that folder.
        /// </summary>
        public const string PackApp_SuffixRar = "_Rar";
        public const string PackApp_SuffixDir = "_Dir";
        public const string PackApp_SuffixExeFile = "_ExeFile";
        public const string PackApp_SuffixArguments = "_Arguments";
        public const string PackApp_SuffixName = "_Name";
        public const string PackApp_SuffixImage = "_Image";
        /// <summary>
        /// Ordinary-program settings. When _IsOwner is "1", the program is driven by the assembly,
        /// class, method, action type and action arguments keys. Otherwise it is driven by _Uri,
        /// _IsFile and _Arguments.
        /// </summary>
        public const string App_SuffixName = "_Name";
        public const string App_SuffixImage = "_Image";
        public const string App_SuffixIsOwner = "_IsOwner";
        public const string App_SuffixAssName = "_AssName";
        public const string App_SuffixClassFullName = "_ClassFullName";
        public const string App_SuffixMethodName = "_MethodName";
        public const string App_SuffixActionType = "_ActionType";
        public const string App_SuffixActionArguments = "_ActionArguments";
        public const string App_SuffixUri = "_Uri";
        public const string App_SuffixIsFile = "_IsFile";
        public const string App_SuffixArguments = "_Arguments";
        #endregion

        #region 节点
        /// <summary>
        /// AppPlugins is the first argument passed to Common.ReadIni when checking whether an
        /// application plugin is switched on.
        /// </summary>
        public const string AppPlugins = "AppPlugins";
        public const string MsgPlugins = "MsgPlugins";
        public const string AuthPlugins = "AuthPlugins";
        public const string UIPlugins = "UIPlugins";
        public const string CustomClassPlugins = "CustomClassPlugins";
        #endregion

        #region 方法

        #region 宿主程序公共界面方法
        /// <summary>
        /// Returns the grid slot for the next control added to panel, with cells of width by height
        /// filled left to right. Call it before adding the control, because the current control
        /// count is used as the new control's index. Example: panel 350 wide, width 100, height 40,
        /// 7 controls present → wCount 3, i = 7 % 3 = 1, j = 7 / 3 = 2, giving (100, 80).
        /// </summary>
        public static Point CalculateLocation(Control panel, int width, int height)
        { // 计算控件添加到指定容器内的坐标位置
            Point point = Point.Empty;

            // A panel narrower than one cell gets (0,0). This guard also keeps wCount from being
            // zero in the divisions below.
            if (panel.Width < width) return point;
            int ctrlCount = panel.Controls.Count;
            int wCount = panel.Width / width;

            int i = ctrlCount % wCount;
            int j = ctrlCount / wCount;
            point = new Point(width * i, height * j);

            return point;
        }
        /// <summary>
        /// 添加拖拽的控件
        /// </summary>
        /// <param name="control">被添加的控件</param>
        /// <param name="from">源容器</param>
        /// <param name="to">目的容器</param>
        /// <param name="refreshLayout">是否刷新源容器的布局</param>
        public static void AddPlugin(Control control, Control from, Control to, bool refreshLayout = false)
        {
            // Moves control from one container to another. It does nothing when any argument is
            // null.
            if (control != null && from != null && to != null)
            {
                // Removal happens before adding so that RefreshLayout can close the gap the
                // control leaves in the source grid.
                if (from.Controls.Contains(control))
                {
                    from.Controls.Remove(control);
                    if (refreshLayout) RefreshLayout(from);
                }
                // The Contains check stops a repeated call with the same arguments from adding the
                // control twice.
                if (!to.Controls.Contains(control))
                {
                    to.Controls.Add(control);
                }
            }
        }
        /// <summary>
        /// 删除拖拽的控件
        /// </summary>
        /// <param name="control">被移除的控件</param>
        /// <param name="from">源容器</param>
        /// <param name="to">目的容器</param>
        /// <param name="refreshLayout">是否刷新源容器的布局</param>
        public static void RemovePlugin(Control control, Control from, Control to, bool refreshLayout = false)
        {
            // Same steps as AddPlugin. Which container gains the control depends only on the order
            // of from and to.
            if (control != null && from != null && to != null)
            {
                if (from.Controls.Contains(control))
                {
                    from.Controls.Remove(control);
                    if (refreshLayout) RefreshLayout(from);
                }
                if (!to.Controls.Contains(control))
                {
                    to.Controls.Add(control);
                }
            }
        }
        /// <summary>
        /// Repacks every child of panel into a grid, using the first child's size as the cell size
        /// for all of them. Example: first child 120x60 in a panel 250 wide → wCount 2; the third
        /// child (i = 2) goes to column 0, row 1, which is (0, 60).
        /// </summary>
        private static void RefreshLayout(Control panel)
        {
            // An empty panel has no first child to take the cell size from, so it returns early.
            if (panel.Controls.Count <= 0) return;

            int w = panel.Controls[0].Width;
            int h = panel.Controls[0].Height;
            int wCount = panel.Width / w;
            for (int i = 0; i < panel.Controls.Count; i++)
            {
                int j = i % wCount;
                int k = i / wCount;
                panel.Controls[i].Location = new Point(w * j, h * k);
            }
        }
        #endregion

        #region 加载插件
        /// <summary>
        /// Loads application plugins first and then UI plugins into form. customerPluginKey
        /// receives the keys that Common.ReadIni reports as switched on. The list of all plugin
        /// keys returned by LoadApplicationPlugins is not used here.
        /// </summary>
        public static void LoadPlugins(Delegate InvokeLoadApp, Delegate InvokePackLoadApp, Form form, out List<string> customerPluginKey)
        {
            LoadApplicationPlugins(InvokeLoadApp, InvokePackLoadApp, out customerPluginKey);
            LoadUserinterfacePlugins(form);
        }
        /// <summary>
        /// Loads only the application plugins that are switched on through Common.ReadIni.
        /// </summary>
        public static void LoadCustomerAppPlugins(Delegate InvokeLoadApp, Delegate InvokePackLoadApp)
        {
            LoadCustomerApplicationPlugins(InvokeLoadApp, InvokePackLoadApp);
        }
        /// <summary>
        /// Same per-key work as LoadApplicationPlugins(Delegate, Delegate), but each plugin is
        /// first filtered by its Common.ReadIni value. Packed programs go to InvokePackLoadApp and
        /// ordinary programs to InvokeLoadApp.
        /// </summary>
        private static void LoadCustomerApplicationPlugins(Delegate InvokeLoadApp, Delegate InvokePackLoadApp)
        {
            PluginFactory pf = new PluginFactory();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                // Only keys that start with the application prefix are plugins. Such a key's own
                // value is the plugin assembly path, which GetAssemblyName and ReleaseResource
                // read.
                if (key.StartsWith(ApplicationClass.PluginPrefix))
                { // 数据库配置插件
                    string pluginKey = key.Substring(ApplicationClass.PluginPrefix.Length);// 去掉插件前缀，获得配置对应的插件唯一标识
                    string value = Common.ReadIni(Commons.AppPlugins, pluginKey, Common.IniFile, 1024);
                    // Only the value "1" enables the plugin; an empty or any other value skips it.
                    if (value != "" && value == "1")
                    {
                        // The packed-program prefix is tested before the ordinary-program prefix,
                        // and both tests ignore case.
                        if (pluginKey.StartsWith(ApplicationAdapter.PackAppInfo, StringComparison.InvariantCultureIgnoreCase))
                        { // 打包的程序
                            string Rar = Common.GetConfigValue(pluginKey + PackApp_SuffixRar);
                            string Dir = Common.GetConfigValue(pluginKey + PackApp_SuffixDir);
                            string ExeFile = Common.GetConfigValue(pluginKey + PackApp_SuffixExeFile);
                            string arguments = Common.GetConfigValue(pluginKey + "_Arguments");
                            // Argument text is passed to GetArgument only when it holds a "{" with
                            // a "}" after it. Plain arguments are used as written.
                            int leftBracketIndex1 = arguments.IndexOf("{");
                            if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                            {
                                arguments = GetArgument(arguments).ToString();
                            }
                            string name = Common.GetConfigValue(pluginKey + "_Name");
                            string image = Common.GetConfigValue(pluginKey + "_Image");
                            // The image setting is compressed Base64. GetImageByBytes gives null
                            // when the decoded bytes are null or empty, so a missing image yields
                            // a null icon.
                            Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));

                            // Extracts the archive embedded in the plugin assembly into the base
                            // directory. This happens only when the plugin key has an assembly
                            // path, and it must come before unpacking.
                            string assemblyFile = Common.GetConfigValue(key);
                            if (assemblyFile != "")
                            {
                                ReleaseResource(assemblyFile, Rar);
                            }
                            // Rar and Dir are joined to the base directory by plain string
                            // concatenation, so they are expected as relative paths.
                            UnPackHelper.DoUnPack(AppDomain.CurrentDomain.BaseDirectory + Rar, AppDomain.CurrentDomain.BaseDirectory + Dir, true);
                            // IsFile is true, so PackAppAction checks that the executable exists
                            // before starting it.
                            IActionInfo packInfo = new ActionInfo(AppDomain.CurrentDomain.BaseDirectory + Dir + Path.DirectorySeparatorChar + ExeFile, true, arguments);
                            // The pack delegate is called with name, plugin key, action info and
                            // icon, in that order.
                            InvokePackLoadApp.InvokeMethod(name, pluginKey, packInfo, imageIcon);
                        }
                        else if (pluginKey.StartsWith(ApplicationAdapter.AppInfo, StringComparison.InvariantCultureIgnoreCase))
                        {//普通程序
                            string name = Common.GetConfigValue(pluginKey + "_Name");
                            string image = Common.GetConfigValue(pluginKey + "_Image");
                            Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));
                            bool isFile = false;
                            string assName = "";
                            string classFullName = "";
                            string methodName = "";
                            string actionType = "";
                            string actionArguments = "";
                            string uri = "";
                            string arguments = "";

                            bool isOwner = false;
                            // Only the exact value "1" selects owner mode; in that mode the uri
                            // settings are never read.
                            string _IsOwner = Common.GetConfigValue(pluginKey + App_SuffixIsOwner);
                            if (!string.IsNullOrEmpty(_IsOwner) && _IsOwner == "1")
                            {
                                isOwner = true;
                                assName = Common.GetConfigValue(pluginKey + App_SuffixAssName);
                                classFullName = Common.GetConfigValue(pluginKey + App_SuffixClassFullName);
                                methodName = Common.GetConfigValue(pluginKey + App_SuffixMethodName);
                                actionType = Common.GetConfigValue(pluginKey + App_SuffixActionType);
                                actionArguments = Common.GetConfigValue(pluginKey + App_SuffixActionArguments);
                                // Action arguments that contain a brace expression are replaced by
                                // the text of GetArgument's result. A null result keeps the
                                // original text.
                                int leftBracketIndex1 = actionArguments.IndexOf("{");
                                if (leftBracketIndex1 > -1 && actionArguments.IndexOf("}") > leftBracketIndex1)
                                {
                                    object argument = GetArgument(actionArguments);
                                    if (argument != null) actionArguments = argument.ToString();
                                }
                            }
                            else
                            {
                                uri = Common.GetConfigValue(pluginKey + App_SuffixUri);
                                string _IsFile = Common.GetConfigValue(pluginKey + App_SuffixIsFile);
                                if (!string.IsNullOrEmpty(_IsFile) && _IsFile == "1") isFile = true;
                                arguments = Common.GetConfigValue(pluginKey + "_Arguments");
                                int leftBracketIndex1 = arguments.IndexOf("{");
                                if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                                {
                                    object argument = GetArgument(arguments);
                                    if (argument != null) arguments = argument.ToString();
                                }
                            }

                            // The constructor is chosen by the Type array. It takes eight
                            // parameters (key, name, assembly, class, method, action type, action
                            // arguments, image) in owner mode and six (key, name, uri, isFile,
                            // arguments, image) otherwise. The type name is the plugin assembly's
                            // name plus "." plus ApplicationAdapter.AppInfo.
                            IApplication pi = null;
                            if (isOwner)
                            {
                                pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                    new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(Image) },
                                    new object[] { pluginKey, name, assName, classFullName, methodName, actionType, actionArguments, imageIcon });// 创建插件
                            }
                            else
                            {
                                pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                    new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string), typeof(Image) },
                                    new object[] { pluginKey, name, uri, isFile, arguments, imageIcon });// 创建插件
                            }
                            // A plugin the factory could not create is skipped without notice.
                            if (pi != null)
                            {
                                InvokeLoadApp.InvokeMethod(pi);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Moves menu items from plugin-provided ToolStrips (containers) into ToolStrips on form,
        /// following the _ToolStripType entries in configuration. For each entry, the _ToolStrip
        /// child names the container and the path of the target strip. The named item is inserted
        /// at _ToolStripIndex, and drop-down entries of matching _ToolStripItem menus are merged
        /// into the target's menus.
        /// </summary>
        public static void LoadContainers(List<ToolStrip> containers, Form form)
        {
            List<AppSetting> settings = GetToolStripsConfig();
            // Does nothing unless the caller supplies exactly one container per configured menu
            // entry.
            if (containers.Count != settings.Count) return;
            ToolStrip container = null;
            Control[] parent = null;
            string name = "";
            string index = "";
            string key = "";
            int ni;
            foreach (AppSetting item in settings)
            {
                if (item == null) continue;
                // Per-entry state is reset so that a value found for one entry cannot carry over
                // to the next.
                container = null;
                parent = null;
                name = "";
                index = "";
                key = "";

                foreach (AppSetting sub in item.Children)
                {
                    if (sub == null) continue;
                    if (sub.Key.EndsWith(ToolStrip_SuffixToolStrip))
                    {
                        // A container matches only when its Name equals the whole setting value,
                        // including the part after ':'.
                        int num = containers.FindIndex(a => a.Name == sub.Value);
                        if (num > -1)
                        {
                            container = containers[num];
                            // The value is "FormClass:path". Only the path after the first ':' is
                            // used here to find the target strip.
                            string[] infos = sub.Value.Split(':');
                            if (infos.Length > 1)
                            {
                                string parentInfo = infos[1];
                                string[] parentKeys = parentInfo.Split('.');
                                // A dotted path such as "panel1.toolStrip1" is resolved one level
                                // at a time. Its first name is looked up among the form's direct
                                // children only, and FindControl handles the rest.
                                if (parentKeys.Length > 1)
                                {
                                    Control[] first = form.Controls.Find(parentKeys[0], false);
                                    if (first != null && first.Length > 0)
                                    {
                                        parent = FindControl(parentKeys, first[0]);
                                    }
                                }
                                else
                                {
                                    // A single name is also looked up among the form's direct
                                    // children only, not recursively.
                                    parent = form.Controls.Find(parentInfo, false);
                                }
                            }
                        }
                        // The stem before "_ToolStrip" is what the sibling name and index keys are
                        // matched against. For child "M1_ToolStrip", the stem is "M1", so
                        // "M1_ToolStripName" and "M1_ToolStripIndex" are accepted.
                        int index1 = sub.Key.IndexOf(ToolStrip_SuffixToolStrip);
                        key = sub.Key.Substring(0, index1);
                    }
                    // Name and index are picked up only for children visited after the _ToolStrip
                    // child has set key. Before that, key is empty.
                    if (sub.Key == key + ToolStrip_SuffixToolStripName)
                    {
                        name = sub.Value;
                    }
                    if (sub.Key == key + ToolStrip_SuffixToolStripIndex)
                    {
                        index = sub.Value;
                    }
                }
                // Requires both a matching container and a resolved target. The target must also
                // be a ToolStrip, or the entry is skipped.
                if (container != null && parent!=null && parent.Length > 0)
                {
                    ToolStrip parentStrip = parent[0] as ToolStrip;
                    if (parentStrip != null)
                    {
                        if (name != "")
                        {
                            // The item is looked up only among the container's top-level items.
                            ToolStripItem[] itemFound = container.Items.Find(name, false);
                            if (itemFound != null && itemFound.Length > 0)
                            {
                                PluginToolStripItem item1 = itemFound[0] as PluginToolStripItem;
                                // The target strip's Tag is copied into the item's Contactor and
                                // Tag, so the item knows which host strip it now belongs to.
                                if (parentStrip.Tag != null)
                                {
                                    item1.Contactor = parentStrip.Tag.ToString();
                                    item1.Tag = parentStrip.Tag.ToString();
                                }
                                // An item whose name the target already has is not added again, so
                                // repeated loads do not duplicate it.
                                if (!parentStrip.Items.ContainsKey(item1.Name))
                                {
                                    if (index != "")
                                    {
                                        // The index is used only when it parses and lies inside
                                        // the current item range. Example: index "2" with 5 items
                                        // inserts at 2, while "9", "-1" or "x" append at the end.
                                        if (int.TryParse(index, out ni))
                                        {
                                            if (ni > -1 && ni < parentStrip.Items.Count)
                                            {
                                                parentStrip.Items.Insert(ni, item1);
                                            }
                                            else
                                            {
                                                parentStrip.Items.Add(item1);
                                            }
                                        }
                                        else
                                        {
                                            parentStrip.Items.Add(item1);
                                        }
                                    }
                                    else
                                    {
                                        parentStrip.Items.Add(item1);
                                    }
                                }
                            }
                        }

                        // For every _ToolStripItem setting, whichever menu entry it belongs to,
                        // drop-down entries of the container's menu with that name are merged into
                        // the target's menu with the same name.
                        var subSettings = GetConfigsEndsWith(ToolStrip_SuffixToolStripItem);
                        foreach (AppSetting subSetting in subSettings)
                        {
                            if (subSetting == null) continue;
                            string index2 = "";
                            // The stem before "_ToolStripItem" locates the "<stem>_Index" child
                            // that gives the insert position. The first such child wins.
                            string key1 = subSetting.Key.Substring(0, subSetting.Key.IndexOf(ToolStrip_SuffixToolStripItem));
                            foreach (AppSetting app in subSetting.Children)
                            {
                                if (app != null && app.Key == key1 + ToolStrip_SuffixIndex)
                                {
                                    index2 = app.Value;
                                    break;
                                }
                            }
                            // Both lookups search nested items, so the menu may sit at any depth.
                            // The target side must be a ToolStripMenuItem and the container side a
                            // PluginToolStripItem.
                            ToolStripItem[] itemItemFound = parentStrip.Items.Find(subSetting.Value, true);
                            if (itemItemFound != null && itemItemFound.Length > 0)
                            {
                                ToolStripMenuItem itemItem = itemItemFound[0] as ToolStripMenuItem;
                                if (itemItem != null)
                                {
                                    ToolStripItem[] itemSubFound = container.Items.Find(subSetting.Value, true);
                                    if (itemSubFound != null && itemSubFound.Length > 0)
                                    {
                                        PluginToolStripItem itemSub = itemSubFound[0] as PluginToolStripItem;
                                        if (itemSub != null)
                                        {
                                            for (int i = 0; i < itemSub.DropDownItems.Count; i++)
                                            {
                                                var dropItem = itemSub.DropDownItems[i];
                                                if (dropItem != null)
                                                {
                                                    // Entries already present by name are skipped. New
                                                    // ones receive the target strip's Tag and follow the
                                                    // same in-range index rule as above.
                                                    if (!itemItem.DropDownItems.ContainsKey(dropItem.Name))
                                                    {
                                                        if (parentStrip.Tag != null) dropItem.Tag = parentStrip.Tag.ToString();
                                                        if (index2 != "")
                                                        {
                                                            if (int.TryParse(index2, out ni))
                                                            {
                                                                if (ni > -1 && ni < itemItem.DropDownItems.Count)
                                                                {
                                                                    itemItem.DropDownItems.Insert(ni, dropItem);
                                                                }
                                                                else
                                                                {
                                                                    itemItem.DropDownItems.Add(dropItem);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                itemItem.DropDownItems.Add(dropItem);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            itemItem.DropDownItems.Add(dropItem);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Merges data from plugin-provided ListControls (lists) into ListControls on form,
        /// following the _ListControlType entries in configuration. The _ListControl child names
        /// the plugin list and the target path. The target gets a new DataSource holding its own
        /// items followed by the plugin's, and the event described by the plugin list's EventHelper
        /// Tag is attached.
        /// </summary>
        public static void LoadListControls(List<ListControl> lists, Form form, List<string> exist)
        {
            List<AppSetting> settings = GetListControlsConfig();
            // Does nothing unless the caller supplies exactly one list per configured list entry.
            if (lists.Count != settings.Count) return;
            ListControl list = null;
            Control[] ctrls = null;

            string[] infos = null;
            string info = "";
            foreach (AppSetting item in settings)
            {
                if (item == null) continue;
                list = null;
                ctrls = null;

                foreach (AppSetting app in item.Children)
                {
                    if (app == null) continue;
                    if (app.Key.EndsWith(ListControl_SuffixListControl))
                    {
                        // A plugin list matches only when its Name equals the whole setting value
                        // "FormClass:path".
                        list = lists.Find(a => a.Name == app.Value);
                        infos = app.Value.Split(':');
                        if (infos.Length > 1)
                        {
                            info = infos[1];

                            // exist records every target path already merged, across calls that
                            // share the list. Meeting a path that is already recorded ends the
                            // whole call, so later entries are not processed.
                            if (!exist.Contains(info)) exist.Add(info);
                            else return;

                            string[] infos2 = info.Split('.');
                            if (infos2.Length > 1)
                            {
                                // Unlike LoadContainers, both lookups here search the form
                                // recursively for the first name.
                                Control[] ctrls2 = form.Controls.Find(infos2[0], true);
                                if (ctrls2 != null && ctrls2.Length > 0)
                                {
                                    ctrls = FindControl(infos2, ctrls2[0]);
                                }
                            }
                            else
                            {
                                ctrls = form.Controls.Find(info, true);
                            }
                        }
                    }
                }
                if (list != null && ctrls != null && ctrls.Length > 0)
                {
                    ListControl listControl = ctrls[0] as ListControl;
                    if (listControl != null)
                    {
                        // The target's current items come from its DataSource when that is an
                        // IList. Otherwise they come from the Items of a ComboBox or ListBox;
                        // other list types contribute nothing.
                        IList dataSource1 = listControl.DataSource as IList;
                        IList dataSource2 = list.DataSource as IList;
                        IList data = new List<object>();
                        if (dataSource1 != null)
                        {
                            foreach (var obj in dataSource1)
                            {
                                if (obj != null) data.Add(obj);
                            }
                        }
                        else
                        {
                            if (listControl is ComboBox)
                            {
                                ComboBox dts = listControl as ComboBox;
                                foreach (var obj in dts.Items)
                                {
                                    object dt = obj as object;
                                    if (dt != null) data.Add(dt);
                                }
                            }
                            else if (listControl is ListBox)
                            {
                                ListBox dts = listControl as ListBox;
                                foreach (var obj in dts.Items)
                                {
                                    object dt = obj as object;
                                    if (dt != null) data.Add(dt);
                                }
                            }
                        }
                        // Plugin items are appended after the target's own items, and null entries
                        // are dropped from both.
                        if (dataSource2 != null)
                        {
                            foreach (var obj in dataSource2)
                            {
                                if (obj != null) data.Add(obj);
                            }
                        }
                        // Assigning a fresh List<object> replaces any earlier binding. The
                        // combined data therefore becomes the target's only DataSource.
                        listControl.DataSource = data;
                        if (list.Tag != null)
                        {
                            // When the plugin list carries an EventHelper in Tag, its handler is
                            // added to the target event found by name through reflection.
                            EventHelper eh = list.Tag as EventHelper;
                            if (eh != null)
                            {
                                EventInfo eventInfo = listControl.GetType().GetEvent(eh.EventName);

                                eventInfo.AddEventHandler(listControl, eh.Handler);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same as LoadContainers(List&lt;ToolStrip&gt;, Form), except the target is always control
        /// itself, with no path lookup. Moved items and merged drop-down entries get the target's
        /// Tag only as Contactor; their Tag is left unchanged.
        /// </summary>
        public static void LoadContainers(List<ToolStrip> containers, Control control)
        {
            List<AppSetting> settings = GetToolStripsConfig();
            if (containers.Count != settings.Count) return;
            ToolStrip container = null;
            // The target is fixed to control for every entry, so only the name, index and
            // container are read from configuration.
            Control[] parent = new Control[] { control };
            string name = "";
            string index = "";
            string key = "";
            int ni;
            foreach (AppSetting item in settings)
            {
                if (item == null) continue;
                container = null;
                parent = new Control[] { control };
                name = "";
                index = "";
                key = "";

                foreach (AppSetting sub in item.Children)
                {
                    if (sub == null) continue;
                    if (sub.Key.EndsWith(ToolStrip_SuffixToolStrip))
                    {
                        int num = containers.FindIndex(a => a.Name == sub.Value);
                        if (num > -1)
                        {
                            // The whole value must still equal a container's Name, but the path
                            // after ':' is ignored.
                            container = containers[num];
                        }
                        int index1 = sub.Key.IndexOf(ToolStrip_SuffixToolStrip);
                        key = sub.Key.Substring(0, index1);
                    }
                    if (sub.Key == key + ToolStrip_SuffixToolStripName)
                    {
                        name = sub.Value;
                    }
                    if (sub.Key == key + ToolStrip_SuffixToolStripIndex)
                    {
                        index = sub.Value;
                    }
                }
                if (container != null && parent != null && parent.Length > 0)
                {
                    ToolStrip parentStrip = parent[0] as ToolStrip;
                    if (parentStrip != null)
                    {
                        if (name != "")
                        {
                            ToolStripItem[] itemFound = container.Items.Find(name, false);
                            if (itemFound != null && itemFound.Length > 0)
                            {
                                PluginToolStripItem item1 = itemFound[0] as PluginToolStripItem;
                                // Only Contactor is set from the target's Tag here; item Tag is
                                // left as it was.
                                if (parentStrip.Tag != null)
                                {
                                    item1.Contactor = parentStrip.Tag.ToString();
                                }
                                if (!parentStrip.Items.ContainsKey(item1.Name))
                                {
                                    if (index != "")
                                    {
                                        if (int.TryParse(index, out ni))
                                        {
                                            if (ni > -1 && ni < parentStrip.Items.Count)
                                            {
                                                parentStrip.Items.Insert(ni, item1);
                                            }
                                            else
                                            {
                                                parentStrip.Items.Add(item1);
                                            }
                                        }
                                        else
                                        {
                                            parentStrip.Items.Add(item1);
                                        }
                                    }
                                    else
                                    {
                                        parentStrip.Items.Add(item1);
                                    }
                                }
                            }
                        }

                        var subSettings = GetConfigsEndsWith(ToolStrip_SuffixToolStripItem);
                        foreach (AppSetting subSetting in subSettings)
                        {
                            if (subSetting == null) continue;
                            string index2 = "";
                            string key1 = subSetting.Key.Substring(0, subSetting.Key.IndexOf(ToolStrip_SuffixToolStripItem));
                            foreach (AppSetting app in subSetting.Children)
                            {
                                if (app != null && app.Key == key1 + ToolStrip_SuffixIndex)
                                {
                                    index2 = app.Value;
                                    break;
                                }
                            }
                            ToolStripItem[] itemItemFound = parentStrip.Items.Find(subSetting.Value, true);
                            if (itemItemFound != null && itemItemFound.Length > 0)
                            {
                                ToolStripMenuItem itemItem = itemItemFound[0] as ToolStripMenuItem;
                                if (itemItem != null)
                                {
                                    ToolStripItem[] itemSubFound = container.Items.Find(subSetting.Value, true);
                                    if (itemSubFound != null && itemSubFound.Length > 0)
                                    {
                                        PluginToolStripItem itemSub = itemSubFound[0] as PluginToolStripItem;
                                        if (itemSub != null)
                                        {
                                            for (int i = 0; i < itemSub.DropDownItems.Count; i++)
                                            {
                                                var dropItem = itemSub.DropDownItems[i];
                                                if (dropItem != null)
                                                {
                                                    if (!itemItem.DropDownItems.ContainsKey(dropItem.Name))
                                                    {
                                                        // Drop-down entries are inserted by the same index
                                                        // rule as the form overload, but their Tag is not
                                                        // changed.
                                                        if (index2 != "")
                                                        {
                                                            if (int.TryParse(index2, out ni))
                                                            {
                                                                if (ni > -1 && ni < itemItem.DropDownItems.Count)
                                                                {
                                                                    itemItem.DropDownItems.Insert(ni, dropItem);
                                                                }
                                                                else
                                                                {
                                                                    itemItem.DropDownItems.Add(dropItem);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                itemItem.DropDownItems.Add(dropItem);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            itemItem.DropDownItems.Add(dropItem);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same merge as LoadListControls(List&lt;ListControl&gt;, Form, List&lt;string&gt;), with
        /// control itself as the target.
        /// </summary>
        public static void LoadListControls(List<ListControl> lists, Control control, List<string> exist)
        {
            List<AppSetting> settings = GetListControlsConfig();
            if (lists.Count != settings.Count) return;
            ListControl list = null;
            Control[] ctrls = new Control[] { control };

            string[] infos = null;
            string info = "";
            foreach (AppSetting item in settings)
            {
                if (item == null) continue;
                list = null;
                ctrls = new Control[] { control };

                foreach (AppSetting app in item.Children)
                {
                    if (app == null) continue;
                    if (app.Key.EndsWith(ListControl_SuffixListControl))
                    {
                        list = lists.Find(a => a.Name == app.Value);
                        infos = app.Value.Split(':');
                        if (infos.Length > 1)
                        {
                            info = infos[1];

                            // The path after ':' is only recorded in exist; a path seen before
                            // still ends the whole call.
                            if (!exist.Contains(info)) exist.Add(info);
                            else return;
                        }
                    }
                }
                if (list != null && ctrls != null && ctrls.Length > 0)
                {
                    ListControl listControl = ctrls[0] as ListControl;
                    if (listControl != null)
                    {
                        IList dataSource1 = listControl.DataSource as IList;
                        IList dataSource2 = list.DataSource as IList;
                        IList data = new List<object>();
                        if (dataSource1 != null)
                        {
                            foreach (var obj in dataSource1)
                            {
                                if (obj != null) data.Add(obj);
                            }
                        }
                        else
                        {
                            if (listControl is ComboBox)
                            {
                                ComboBox dts = listControl as ComboBox;
                                foreach (var obj in dts.Items)
                                {
                                    object dt = obj as object;
                                    if (dt != null) data.Add(dt);
                                }
                            }
                            else if (listControl is ListBox)
                            {
                                ListBox dts = listControl as ListBox;
                                foreach (var obj in dts.Items)
                                {
                                    object dt = obj as object;
                                    if (dt != null) data.Add(dt);
                                }
                            }
                        }
                        if (dataSource2 != null)
                        {
                            foreach (var obj in dataSource2)
                            {
                                if (obj != null) data.Add(obj);
                            }
                        }
                        listControl.DataSource = data;
                        if (list.Tag != null)
                        {
                            EventHelper eh = list.Tag as EventHelper;
                            if (eh != null)
                            {
                                EventInfo eventInfo = listControl.GetType().GetEvent(eh.EventName);

                                eventInfo.AddEventHandler(listControl, eh.Handler);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Walks a dotted control path below control: key[0] is the name of control itself and
        /// key[1] is searched among its direct children. Example ["panel1","split1","list1"] with
        /// control panel1: find split1, then recurse with ["split1","list1"] to find list1. Returns
        /// null as soon as a segment is missing.
        /// </summary>
        private static Control[] FindControl(string[] key, Control control)
        {
            Control[] parenttemp = control.Controls.Find(key[1], false);
            if (parenttemp != null && parenttemp.Length > 0)
            {
                if (key.Length == 2)
                {
                    return parenttemp;
                }
                else
                {
                    // Dropping the first name makes the found child the new root for the next
                    // step.
                    string[] subkey = new string[key.Length - 1];
                    for (int i = 0; i < subkey.Length; i++)
                    {
                        subkey[i] = key[i + 1];
                    }
                    return FindControl(subkey, parenttemp[0]);
                }
            }
            else
                return null;
        }
        /// <summary>
        /// Starts the process described by actionInfo. For an ActionInfo with IsFile set, a missing
        /// file is reported in a message box instead of being started. Other ActionInfo values are
        /// passed straight to Process.Start with their arguments. Any other IActionInfo is started
        /// from its Uri alone.
        /// </summary>
        public static void PackAppAction(IActionInfo actionInfo)
        {
            if (actionInfo != null)
            {
                try
                {
                    if (actionInfo is ActionInfo)
                    {
                        ActionInfo info = actionInfo as ActionInfo;
                        if (info.IsFile)
                        {
                            if (File.Exists(info.Uri))
                            {
                                System.Diagnostics.Process.Start(info.Uri, info.Arguments);
                            }
                            else
                            {
                                MessageBox.Show("[" + info.Uri + "]文件不存在！");
                            }
                        }
                        else
                        {
                            System.Diagnostics.Process.Start(info.Uri, info.Arguments);
                        }
                    }
                    else
                    {
                        System.Diagnostics.Process.Start(actionInfo.Uri);
                    }
                }
                catch (ApplicationException ae)
                {
                    MessageBox.Show(ae.Message);
                }
            }
        }
        /// <summary>
        /// Runs an application plugin's Action. A null plugin is ignored, and only
        /// ApplicationException is shown in a message box.
        /// </summary>
        public static void AppAction(IApplication p)
        {
            if (p != null)
            {
                try
                {
                    p.Action();
                }
                catch (ApplicationException ae)
                {
                    MessageBox.Show(ae.Message);
                }
            }
        }
        /// <summary>
        /// Copies an embedded resource out of assemblyFile to BaseDirectory + resourceName. The
        /// resource is looked up as "&lt;assembly file name without extension&gt;.&lt;last segment
        /// of resourceName&gt;".
        /// </summary>
        public static void ReleaseResource(string assemblyFile, string resourceName)
        {
            if (!File.Exists(assemblyFile)) return;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            if (assembly != null)
            {
                // Any failure inside this block, such as a missing resource or an unwritable
                // target, is swallowed, and nothing is written.
                try
                {
                    // Example: "plugins\Pack.dll" and "res\app.rar" give resource "Pack.app.rar",
                    // written to the base directory under "res\app.rar". Without a backslash, the
                    // name starts at index 0.
                    int indexstart = assemblyFile.LastIndexOf("\\");
                    int indexend = assemblyFile.LastIndexOf(".");
                    string assemblyname = assemblyFile.Substring(indexstart + 1, indexend - indexstart - 1);
                    string resourcename = resourceName.Substring(resourceName.LastIndexOf("\\") + 1);
                    Stream fileStream = assembly.GetManifestResourceStream(assemblyname + "." + resourcename);
                    if (fileStream != null)
                    {
                        using (BinaryReader br = new BinaryReader(fileStream))
                        {
                            // The whole resource is read in one call, so its length must fit in an
                            // int.
                            File.WriteAllBytes(AppDomain.CurrentDomain.BaseDirectory + resourceName, br.ReadBytes((int)fileStream.Length));
                        }
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Evaluates an argument expression "{Assembly, Namespace.Type.Method(a,b)}" by calling a
        /// public static method and returns the result. When the call shape is not well formed, it
        /// reads a static property instead. If the text does not fit the pattern, or a lookup or
        /// call fails, the original string is returned unchanged.
        /// </summary>
        public static object GetArgument(string arg)
        {
            object oo = arg;
            int leftBracketIndex = arg.IndexOf("{");
            // The expression must end with "}". Callers only check that a "}" follows a "{", so
            // text with trailing characters after "}" comes back unchanged.
            if (leftBracketIndex > -1 && arg.EndsWith("}"))
            {
                // Strips the braces. Example "{Asm, Ns.T.M(x,y)}" becomes "Asm, Ns.T.M(x,y)".
                arg = arg.Substring(leftBracketIndex + 1, arg.Length - leftBracketIndex - 2);
                int c = arg.IndexOf(",");
                // The first comma splits off the assembly name ("Asm"). A leading comma (c = 0)
                // leaves the text unresolved.
                if (c > 0)
                {
                    string assName = arg.Substring(0, c).Trim();
                    string method = arg.Substring(c + 1).Trim();
                    // Text before "(" is the dotted type-plus-member name: for "Ns.T.M(x,y)", d =
                    // 6 and ns_type is "Ns.T.M".
                    int d = method.IndexOf("(");
                    if (d > 0)
                    {//带有方法
                        string ns_type = method.Substring(0, d).Trim();
                        // The last dot separates type and member: e = 4 gives type "Ns.T". method
                        // starts at the same place as ns_type, so e also indexes method below.
                        int e = ns_type.LastIndexOf(".");
                        if (e > 0)
                        {
                            string typeFullName = ns_type.Substring(0, e).Trim();

                            Assembly assembly = null;
                            try
                            {
                                // The assembly is first loaded by name. If that throws, it is
                                // loaded from plugins\<name>.dll under the base directory, and a
                                // failure there is not caught.
                                assembly = Assembly.Load(new AssemblyName(assName));
                            }
                            catch
                            {
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "plugins")) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "plugins");
                                assembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "plugins\\" + assName + ".dll");
                            }
                            if (assembly != null)
                            {
                                // Type lookup ignores case and returns null, not an exception,
                                // when the type is missing.
                                Type type = assembly.GetType(typeFullName, false, true);
                                if (type != null)
                                {
                                    // md is the member part, "M(x,y)". With "(" at f = 1 and a ")"
                                    // after it, the text is treated as a method call.
                                    string md = method.Substring(e + 1).Trim();
                                    int f = md.IndexOf("(");
                                    if (f > 0 && md.IndexOf(")") > f)
                                    {
                                        string methodName = md.Substring(0, f).Trim();
                                        // The text between the first "(" and the last character:
                                        // "M(x,y)" gives "x,y".
                                        string argCollection = md.Substring(f + 1, md.Length - f - 2).Trim();
                                        string sub = "";
                                        int left = argCollection.IndexOf("{");
                                        int right = argCollection.IndexOf("}");
                                        // One nested group is supported. For "a,{p,q}", sub is
                                        // "p,q" and every occurrence of that text is replaced,
                                        // giving "a,{#Sub#}", so the inner commas do not split the
                                        // outer list.
                                        if (left > -1 && right > left)
                                        {
                                            sub = argCollection.Substring(left + 1, right - left - 1);
                                            argCollection = argCollection.Replace(sub, "#Sub#");
                                        }
                                        string[] args = argCollection.Split(',');
                                        // GetMethod by name alone finds a public method. If
                                        // several public overloads share the name, it throws
                                        // AmbiguousMatchException, which is not caught here.
                                        MethodInfo m = type.GetMethod(methodName);
                                        if (m != null)
                                        {
                                            // Every argument is passed as a string, so the target
                                            // method's parameter count and types must accept them.
                                            // A mismatch makes Invoke fail, and oo stays the
                                            // original text.
                                            object[] parameters = new object[args.Length];
                                            for (int i = 0; i < args.Length; i++)
                                            {
                                                parameters[i] = args[i];
                                                // The nested group is evaluated by calling the same
                                                // method m with the inner values, here ("p","q"). If
                                                // that call fails, the raw inner text is substituted
                                                // instead.
                                                if(args[i].IndexOf("{#Sub#}") > -1 && sub!=""){
                                                    string[] subargs = sub.Split(',');
                                                    object[] ps = new object[subargs.Length];
                                                    for (int j = 0; j < subargs.Length; j++)
                                                    {
                                                        ps[j] = subargs[j];
                                                    }
                                                    object result = sub;
                                                    try
                                                    {
                                                        result = m.Invoke(null, ps);
                                                    }
                                                    catch
                                                    { }
                                                    parameters[i] = args[i].Replace("{#Sub#}", result.ToString());
                                                }
                                            }
                                            try
                                            {
                                                // Only a successful call replaces oo; any exception
                                                // from the static call is swallowed.
                                                oo = m.Invoke(null, parameters);
                                            }
                                            catch
                                            { }
                                        }
                                    }
                                    else
                                    {
                                        // When md does not form a call, it is taken as the name of
                                        // a static property whose value is returned.
                                        PropertyInfo prop = type.GetProperty(md);
                                        if (prop != null) oo = prop.GetValue(null, null);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return oo;
        }
        #endregion

        #region 加载插件(程序)
        /// <summary>
        /// Process-wide static property, so every caller sees the same WebForm instance.
        /// </summary>
        public static WebForm WebForm { get; set; }

        /// <summary>
        /// Calls the public static method methodName on classFullName in assembly assName and
        /// returns its result, or null. The assembly is loaded by name, falling back to
        /// plugins\&lt;assName&gt;.dll. Exceptions thrown by the called method are swallowed.
        /// Errors from the fallback load and from ambiguous method names are not.
        /// </summary>
        public static object Action(string assName, string classFullName, string methodName, object[] args)
        {
            object oo = null;
            Assembly assembly = null;
            try
            {
                assembly = Assembly.Load(new AssemblyName(assName));
            }
            catch
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "plugins")) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "plugins");
                assembly = Assembly.LoadFrom(AppDomain.CurrentDomain.BaseDirectory + "plugins\\" + assName + ".dll");
            }
            if (assembly != null)
            {
                Type type = assembly.GetType(classFullName, false, true);
                if (type != null)
                {
                    MethodInfo method = type.GetMethod(methodName);
                    if (method != null)
                    {
                        try
                        {
                            oo = method.Invoke(null, args);
                        }
                        catch
                        { }
                    }
                }
            }
            return oo;
        }
        /// <summary>
        /// Loads only ordinary programs, with no Common.ReadIni filter. The per-plugin steps are
        /// the same as the ordinary branch of LoadApplicationPlugins(Delegate, Delegate).
        /// </summary>
        public static void LoadApplicationPlugins(Delegate InvokeLoadApp)
        {
            PluginFactory pf = new PluginFactory();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.StartsWith(ApplicationClass.PluginPrefix))
                { // 数据库配置插件
                    string pluginKey = key.Substring(ApplicationClass.PluginPrefix.Length);// 去掉插件前缀，获得配置对应的插件唯一标识
                    if (pluginKey.StartsWith(ApplicationAdapter.AppInfo, StringComparison.InvariantCultureIgnoreCase))
                    {//普通程序
                        string name = Common.GetConfigValue(pluginKey + "_Name");
                        string image = Common.GetConfigValue(pluginKey + "_Image");
                        Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));

                        bool isFile = false;
                        string assName = "";
                        string classFullName = "";
                        string methodName = "";
                        string actionType = "";
                        string actionArguments = "";
                        string uri = "";
                        string arguments = "";

                        bool isOwner = false;
                        string _IsOwner = Common.GetConfigValue(pluginKey + App_SuffixIsOwner);
                        if (!string.IsNullOrEmpty(_IsOwner) && _IsOwner == "1")
                        {
                            isOwner = true;
                            assName = Common.GetConfigValue(pluginKey + App_SuffixAssName);
                            classFullName = Common.GetConfigValue(pluginKey + App_SuffixClassFullName);
                            methodName = Common.GetConfigValue(pluginKey + App_SuffixMethodName);
                            actionType = Common.GetConfigValue(pluginKey + App_SuffixActionType);
                            actionArguments = Common.GetConfigValue(pluginKey + App_SuffixActionArguments);
                            int leftBracketIndex1 = actionArguments.IndexOf("{");
                            if (leftBracketIndex1 > -1 && actionArguments.IndexOf("}") > leftBracketIndex1)
                            {
                                object argument = GetArgument(actionArguments);
                                if (argument != null) actionArguments = argument.ToString();
                            }
                        }
                        else
                        {
                            uri = Common.GetConfigValue(pluginKey + App_SuffixUri);
                            string _IsFile = Common.GetConfigValue(pluginKey + App_SuffixIsFile);
                            if (!string.IsNullOrEmpty(_IsFile) && _IsFile == "1") isFile = true;
                            arguments = Common.GetConfigValue(pluginKey + "_Arguments");
                            int leftBracketIndex1 = arguments.IndexOf("{");
                            if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                            {
                                object argument = GetArgument(arguments);
                                if (argument != null) arguments = argument.ToString();
                            }
                        }

                        IApplication pi = null;
                        if (isOwner)
                        {
                            pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(Image) },
                                new object[] { pluginKey, name, assName, classFullName, methodName, actionType, actionArguments, imageIcon });// 创建插件
                        }
                        else
                        {
                            pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string), typeof(Image) },
                                new object[] { pluginKey, name, uri, isFile, arguments, imageIcon });// 创建插件
                        }
                        if (pi != null)
                        {
                            InvokeLoadApp.InvokeMethod(pi);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads only packed programs, with no Common.ReadIni filter. It extracts the archive from
        /// the plugin assembly, unpacks it under the base directory and passes name, key, action
        /// info and icon to InvokePackLoadApp.
        /// </summary>
        public static void LoadPackApplicationPlugins(Delegate InvokePackLoadApp)
        {
            PluginFactory pf = new PluginFactory();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.StartsWith(ApplicationClass.PluginPrefix))
                { // 数据库配置插件
                    string pluginKey = key.Substring(ApplicationClass.PluginPrefix.Length);// 去掉插件前缀，获得配置对应的插件唯一标识
                    if (pluginKey.StartsWith(ApplicationAdapter.PackAppInfo, StringComparison.InvariantCultureIgnoreCase))
                    { // 打包的程序
                        string Rar = Common.GetConfigValue(pluginKey + PackApp_SuffixRar);
                        string Dir = Common.GetConfigValue(pluginKey + PackApp_SuffixDir);
                        string ExeFile = Common.GetConfigValue(pluginKey + PackApp_SuffixExeFile);
                        string arguments = Common.GetConfigValue(pluginKey + PackApp_SuffixArguments);
                        int leftBracketIndex1 = arguments.IndexOf("{");
                        if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                        {
                            object argument = GetArgument(arguments);
                            if (argument != null) arguments = argument.ToString();
                        }
                        string name = Common.GetConfigValue(pluginKey + "_Name");
                        string image = Common.GetConfigValue(pluginKey + "_Image");
                        Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));

                        string assemblyFile = Common.GetConfigValue(key);
                        if (assemblyFile != "")
                        {
                            ReleaseResource(assemblyFile, Rar);
                        }
                        UnPackHelper.DoUnPack(AppDomain.CurrentDomain.BaseDirectory + Rar, AppDomain.CurrentDomain.BaseDirectory + Dir, true);
                        IActionInfo packInfo = new ActionInfo(AppDomain.CurrentDomain.BaseDirectory + Dir + Path.DirectorySeparatorChar + ExeFile, true, arguments);

                        InvokePackLoadApp.InvokeMethod(name, pluginKey, packInfo, imageIcon);
                    }
                }
            }
        }
        /// <summary>
        /// Loads both packed and ordinary programs for every key with the application prefix,
        /// whatever Common.ReadIni reports.
        /// </summary>
        public static void LoadApplicationPlugins(Delegate InvokeLoadApp, Delegate InvokePackLoadApp)
        {
            PluginFactory pf = new PluginFactory();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.StartsWith(ApplicationClass.PluginPrefix))
                { // 数据库配置插件
                    string pluginKey = key.Substring(ApplicationClass.PluginPrefix.Length);// 去掉插件前缀，获得配置对应的插件唯一标识
                    if (pluginKey.StartsWith(ApplicationAdapter.PackAppInfo, StringComparison.InvariantCultureIgnoreCase))
                    { // 打包的程序
                        string Rar = Common.GetConfigValue(pluginKey + PackApp_SuffixRar);
                        string Dir = Common.GetConfigValue(pluginKey + PackApp_SuffixDir);
                        string ExeFile = Common.GetConfigValue(pluginKey + PackApp_SuffixExeFile);
                        string arguments = Common.GetConfigValue(pluginKey + PackApp_SuffixArguments);
                        int leftBracketIndex1 = arguments.IndexOf("{");
                        if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                        {
                            object argument = GetArgument(arguments);
                            if (argument != null) arguments = argument.ToString();
                        }
                        string name = Common.GetConfigValue(pluginKey + "_Name");
                        string image = Common.GetConfigValue(pluginKey + "_Image");
                        Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));

                        string assemblyFile = Common.GetConfigValue(key);
                        if (assemblyFile != "")
                        {
                            ReleaseResource(assemblyFile, Rar);
                        }
                        UnPackHelper.DoUnPack(AppDomain.CurrentDomain.BaseDirectory + Rar, AppDomain.CurrentDomain.BaseDirectory + Dir, true);
                        IActionInfo packInfo = new ActionInfo(AppDomain.CurrentDomain.BaseDirectory + Dir + Path.DirectorySeparatorChar + ExeFile, true, arguments);

                        InvokePackLoadApp.InvokeMethod(name, pluginKey, packInfo, imageIcon);
                    }
                    else if (pluginKey.StartsWith(ApplicationAdapter.AppInfo, StringComparison.InvariantCultureIgnoreCase))
                    {//普通程序
                        string name = Common.GetConfigValue(pluginKey + "_Name");
                        string image = Common.GetConfigValue(pluginKey + "_Image");
                        Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));
                        bool isFile = false;
                        string assName = "";
                        string classFullName = "";
                        string methodName = "";
                        string actionType = "";
                        string actionArguments = "";
                        string uri = "";
                        string arguments = "";

                        bool isOwner = false;
                        string _IsOwner = Common.GetConfigValue(pluginKey + App_SuffixIsOwner);
                        if (!string.IsNullOrEmpty(_IsOwner) && _IsOwner == "1")
                        {
                            isOwner = true;
                            assName = Common.GetConfigValue(pluginKey + App_SuffixAssName);
                            classFullName = Common.GetConfigValue(pluginKey + App_SuffixClassFullName);
                            methodName = Common.GetConfigValue(pluginKey + App_SuffixMethodName);
                            actionType = Common.GetConfigValue(pluginKey + App_SuffixActionType);
                            actionArguments = Common.GetConfigValue(pluginKey + App_SuffixActionArguments);
                            int leftBracketIndex1 = actionArguments.IndexOf("{");
                            if (leftBracketIndex1 > -1 && actionArguments.IndexOf("}") > leftBracketIndex1)
                            {
                                object argument = GetArgument(actionArguments);
                                if (argument != null) actionArguments = argument.ToString();
                            }
                        }
                        else
                        {
                            uri = Common.GetConfigValue(pluginKey + App_SuffixUri);
                            string _IsFile = Common.GetConfigValue(pluginKey + App_SuffixIsFile);
                            if (!string.IsNullOrEmpty(_IsFile) && _IsFile == "1") isFile = true;
                            arguments = Common.GetConfigValue(pluginKey + "_Arguments");
                            int leftBracketIndex1 = arguments.IndexOf("{");
                            if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                            {
                                object argument = GetArgument(arguments);
                                if (argument != null) arguments = argument.ToString();
                            }
                        }

                        IApplication pi = null;
                        if (isOwner)
                        {
                            pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(Image) },
                                new object[] { pluginKey, name, assName, classFullName, methodName, actionType, actionArguments, imageIcon });// 创建插件
                        }
                        else
                        {
                            pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string), typeof(Image) },
                                new object[] { pluginKey, name, uri, isFile, arguments, imageIcon });// 创建插件
                        }
                        if (pi != null)
                        {
                            InvokeLoadApp.InvokeMethod(pi);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Loads every application plugin like the two-delegate overload. It returns every plugin
        /// key seen, and fills customerPluginKey with those whose Common.ReadIni value is "1".
        /// Switched-off plugins are still loaded; the out list only records which are on.
        /// </summary>
        public static List<string> LoadApplicationPlugins(Delegate InvokeLoadApp, Delegate InvokePackLoadApp, out List<string> customerPluginKey)
        {
            List<string> pluginKeys = new List<string>();
            customerPluginKey = new List<string>();
            PluginFactory pf = new PluginFactory();
            List<string> keys = Common.GetConfigAllKeys();

            foreach (string key in keys)
            {
                if (key.StartsWith(ApplicationClass.PluginPrefix))
                { // 数据库配置插件
                    string pluginKey = key.Substring(ApplicationClass.PluginPrefix.Length);// 去掉插件前缀，获得配置对应的插件唯一标识
                    // Every prefixed key is recorded before its type is checked, so keys matching
                    // neither prefix still appear in the returned list.
                    pluginKeys.Add(pluginKey);
                    string value = Common.ReadIni(Commons.AppPlugins, pluginKey, Common.IniFile, 1024);
                    if (value != "" && value == "1")
                    {
                        customerPluginKey.Add(pluginKey);
                    }
                    if (pluginKey.StartsWith(ApplicationAdapter.PackAppInfo, StringComparison.InvariantCultureIgnoreCase))
                    { // 打包的程序
                        string Rar = Common.GetConfigValue(pluginKey + PackApp_SuffixRar);
                        string Dir = Common.GetConfigValue(pluginKey + PackApp_SuffixDir);
                        string ExeFile = Common.GetConfigValue(pluginKey + PackApp_SuffixExeFile);
                        string arguments = Common.GetConfigValue(pluginKey + PackApp_SuffixArguments);
                        int leftBracketIndex1 = arguments.IndexOf("{");
                        if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                        {
                            object argument = GetArgument(arguments);
                            if (argument != null) arguments = argument.ToString();
                        }
                        string name = Common.GetConfigValue(pluginKey + "_Name");
                        string image = Common.GetConfigValue(pluginKey + "_Image");
                        Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));

                        string assemblyFile = Common.GetConfigValue(key);
                        if (assemblyFile != "")
                        {
                            ReleaseResource(assemblyFile, Rar);
                        }
                        UnPackHelper.DoUnPack(AppDomain.CurrentDomain.BaseDirectory + Rar, AppDomain.CurrentDomain.BaseDirectory + Dir, true);
                        IActionInfo packInfo = new ActionInfo(AppDomain.CurrentDomain.BaseDirectory + Dir + Path.DirectorySeparatorChar + ExeFile, true, arguments);

                        InvokePackLoadApp.InvokeMethod(name, pluginKey, packInfo, imageIcon);
                    }
                    else if (pluginKey.StartsWith(ApplicationAdapter.AppInfo, StringComparison.InvariantCultureIgnoreCase))
                    {//普通程序
                        string name = Common.GetConfigValue(pluginKey + "_Name");
                        string image = Common.GetConfigValue(pluginKey + "_Image");
                        Image imageIcon = GetImageByBytes(StringCompress.DecompressFromBase64String(image));
                        bool isFile = false;
                        string assName = "";
                        string classFullName = "";
                        string methodName = "";
                        string actionType = "";
                        string actionArguments = "";
                        string uri = "";
                        string arguments = "";

                        bool isOwner = false;
                        string _IsOwner = Common.GetConfigValue(pluginKey + App_SuffixIsOwner);
                        if (!string.IsNullOrEmpty(_IsOwner) && _IsOwner == "1")
                        {
                            isOwner = true;
                            assName = Common.GetConfigValue(pluginKey + App_SuffixAssName);
                            classFullName = Common.GetConfigValue(pluginKey + App_SuffixClassFullName);
                            methodName = Common.GetConfigValue(pluginKey + App_SuffixMethodName);
                            actionType = Common.GetConfigValue(pluginKey + App_SuffixActionType);
                            actionArguments = Common.GetConfigValue(pluginKey + App_SuffixActionArguments);
                            int leftBracketIndex1 = actionArguments.IndexOf("{");
                            if (leftBracketIndex1 > -1 && actionArguments.IndexOf("}") > leftBracketIndex1)
                            {
                                object argument = GetArgument(actionArguments);
                                if (argument != null) actionArguments = argument.ToString();
                            }
                        }
                        else
                        {
                            uri = Common.GetConfigValue(pluginKey + App_SuffixUri);
                            string _IsFile = Common.GetConfigValue(pluginKey + App_SuffixIsFile);
                            if (!string.IsNullOrEmpty(_IsFile) && _IsFile == "1") isFile = true;
                            arguments = Common.GetConfigValue(pluginKey + "_Arguments");
                            int leftBracketIndex1 = arguments.IndexOf("{");
                            if (leftBracketIndex1 > -1 && arguments.IndexOf("}") > leftBracketIndex1)
                            {
                                object argument = GetArgument(arguments);
                                if (argument != null) arguments = argument.ToString();
                            }
                        }

                        IApplication pi = null;
                        if (isOwner)
                        {
                            pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                new Type[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(Image) },
                                new object[] { pluginKey, name, assName, classFullName, methodName, actionType, actionArguments, imageIcon });// 创建插件
                        }
                        else
                        {
                            pi = pf.CreateApplication(key, GetAssemblyName(key) + "." + ApplicationAdapter.AppInfo,
                                new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string), typeof(Image) },
                                new object[] { pluginKey, name, uri, isFile, arguments, imageIcon });// 创建插件
                        }
                        if (pi != null)
                        {
                            InvokeLoadApp.InvokeMethod(pi);
                        }
                    }
                }
            }
            return pluginKeys;
        }
        /// <summary>
        /// Decodes plain (uncompressed) Base64 into an image. Invalid Base64 makes
        /// Convert.FromBase64String throw FormatException.
        /// </summary>
        public static Image Base64StringToImage(string imageStr)
        {
            byte[] data = Convert.FromBase64String(imageStr);
            return GetImageByBytes(data);
        }
        /// <summary>
        /// Returns null for null or empty data. The MemoryStream is left open because GDI+ needs
        /// the source stream for the whole lifetime of an image created by Image.FromStream.
        /// </summary>
        public static Image GetImageByBytes(byte[] imageData)
        {
            Image img = null;
            if (imageData != null && imageData.Length > 0)
            {
                MemoryStream ms = new MemoryStream(imageData);
                img = Image.FromStream(ms);
            }
            return img;
        }
        /// <summary>
        /// Returns "" when the image produced no bytes.
        /// </summary>
        public static string ImageToBase64String(Image image)
        {
            byte[] data = GetBytesByImage(image);
            if (data != null && data.Length > 0) return Convert.ToBase64String(data);
            else return "";
        }
        /// <summary>
        /// Always encodes as BMP, whatever the image's original format, so the bytes are
        /// uncompressed and can be large.
        /// </summary>
        public static byte[] GetBytesByImage(Image image)
        {
            MemoryStream ms = new MemoryStream();
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            byte[] data = ms.ToArray();
            ms.Close();
            return data;
        }
        /// <summary>
        /// Plain Base64 to object[] through GetObjectsByBytes. The config readers instead
        /// decompress first with StringCompress.
        /// </summary>
        public static object[] Base64StringToObjects(string objsStr)
        {
            byte[] data = Convert.FromBase64String(objsStr);
            return GetObjectsByBytes(data);
        }
        /// <summary>
        /// Returns null for null or empty data; otherwise the bytes are deserialized as an object[]
        /// through BinaryFormatter&lt;object[]&gt;.
        /// </summary>
        public static object[] GetObjectsByBytes(byte[] objsData)
        {
            object[] objs = null;
            if (objsData != null && objsData.Length > 0)
            {
                MemoryStream ms = new MemoryStream(objsData);
                objs = BinaryFormatter<object[]>.Deserialize(ms);
                ms.Close();
            }
            return objs;
        }
        /// <summary>
        /// Returns "" when serialization produced no bytes.
        /// </summary>
        public static string ObjectsToBase64String(object[] objs)
        {
            byte[] data = GetBytesByObjects(objs);
            if (data != null && data.Length > 0) return Convert.ToBase64String(data);
            else return "";
        }
        public static byte[] GetBytesByObjects(object[] objs)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter<object[]>.Serialize(objs, ms);
            byte[] data = ms.ToArray();
            ms.Close();
            return data;
        }
        /// <summary>
        /// Removes prefixLength characters and then any trailing digits, so numbered instances
        /// share one type name. Example: remainder "Mail12" gives "Mail", and an all-digit
        /// remainder gives "".
        /// </summary>
        public static string GetTypeName(string key, int prefixLength)
        {
            string key2 = key.Substring(prefixLength);
            int index = key2.Length - 1;
            // Scans from the end until the first non-digit; index + 1 is the length of the part to
            // keep.
            for (; index > -1; index--)
            {
                if (!char.IsNumber(key2, index))
                {
                    break;
                }
            }
            return key2.Substring(0, index + 1);
        }
        /// <summary>
        /// Takes the file name without extension from the path stored under key. Example
        /// "C:\plugins\Foo.Bar.dll" gives "Foo.Bar". It returns "" when there is no dot after the
        /// last backslash.
        /// </summary>
        public static string GetAssemblyName(string key)
        {
            string value = Common.GetConfigValue(key);
            int index1 = value.LastIndexOf("\\");
            int index2 = value.LastIndexOf(".");
            if (index2 > index1) return value.Substring(index1 + 1, index2 - index1 - 1);
            else return "";
        }
        #endregion

        #region 加载插件（界面）
        /// <summary>
        /// Creates and renders every UI plugin against a plain Control host. Each
        /// UserinterfaceClass instance gets the Control overloads of LoadContainers and
        /// LoadListControls as its callbacks, chosen by the handler delegate types.
        /// </summary>
        public static void LoadUserinterfacePlugins(Control control)
        {
            LoadContainersHandlerControl lc = new LoadContainersHandlerControl(Commons.LoadContainers);
            LoadListControlsHandlerControl lc1 = new LoadListControlsHandlerControl(Commons.LoadListControls);
            List<AppSetting> keys = GetConfigsStartsWith(UserinterfaceClass.PluginPrefix);
            foreach (AppSetting key in keys)
            {
                string pluginKey = key.Key.Substring(UserinterfaceClass.PluginPrefix.Length);
                IUserinterface plugin = GetUserinterfacePlugin(pluginKey);
                if (plugin != null)
                {
                    UserinterfaceClass pm = plugin as UserinterfaceClass;
                    if (pm != null)
                    {
                        // The host, container handler and list handler are set before Render,
                        // which is where the plugin uses them.
                        pm.ThisControl = control;
                        pm.Containers = lc;
                        pm.ListControls = lc1;
                        pm.Render();
                    }
                }
            }
        }
        /// <summary>
        /// Form-hosted version: each UserinterfaceClass plugin gets the form and the Form overloads
        /// of the loaders before Render. Rendered plugins are returned in configuration order. A
        /// null form gives an empty list without loading anything.
        /// </summary>
        public static List<UserinterfaceClass> LoadUserinterfacePlugins(Form form)
        {
            if (form == null) return new List<UserinterfaceClass>();

            List<UserinterfaceClass> pluginObjects = new List<UserinterfaceClass>();
            LoadContainersHandler lc = new LoadContainersHandler(Commons.LoadContainers);
            LoadListControlsHandler lc1 = new LoadListControlsHandler(Commons.LoadListControls);
            List<AppSetting> keys = GetConfigsStartsWith(UserinterfaceClass.PluginPrefix);
            foreach (AppSetting key in keys)
            {
                string pluginKey = key.Key.Substring(UserinterfaceClass.PluginPrefix.Length);
                IUserinterface plugin = GetUserinterfacePlugin(pluginKey);
                if (plugin != null)
                {
                    UserinterfaceClass pm = plugin as UserinterfaceClass;
                    if (pm != null)
                    {
                        pm.ThisForm = form;
                        pm.Containers = lc;
                        pm.ListControls = lc1;
                        pm.Render();
                        pluginObjects.Add(pm);
                    }
                }
            }
            return pluginObjects;
        }
        /// <summary>
        /// Renders UI plugins with the Form-overload handlers but without setting ThisForm or
        /// ThisControl, and returns them.
        /// </summary>
        public static List<UserinterfaceClass> LoadUserinterfacePlugins()
        {
            List<UserinterfaceClass> pluginObjects = new List<UserinterfaceClass>();
            LoadContainersHandler lc = new LoadContainersHandler(Commons.LoadContainers);
            LoadListControlsHandler lc1 = new LoadListControlsHandler(Commons.LoadListControls);
            List<AppSetting> keys = GetConfigsStartsWith(UserinterfaceClass.PluginPrefix);
            foreach (AppSetting key in keys)
            {
                string pluginKey = key.Key.Substring(UserinterfaceClass.PluginPrefix.Length);
                IUserinterface plugin = GetUserinterfacePlugin(pluginKey);
                if (plugin != null)
                {
                    UserinterfaceClass pm = plugin as UserinterfaceClass;
                    if (pm != null)
                    {
                        pm.Containers = lc;
                        pm.ListControls = lc1;
                        pm.Render();
                        pluginObjects.Add(pm);
                    }
                }
            }
            return pluginObjects;
        }
        /// <summary>
        /// 加载消息插件
        /// </summary>
        /// <param name="mi">消息基类</param>
        public static MessageForm LoadMessagePlugins(MessageInfo mi, IMessage mb)
        {
            // Returns the MessageBox of the first message plugin that the factory can create, or
            // null if none. The plugin type name is the assembly name plus the key remainder
            // without trailing digits, so "Mail1" and "Mail2" both use type "Mail".
            PluginFactory pf = new PluginFactory();
            foreach (string key in Common.GetConfigAllKeys())
            {
                if (key.StartsWith(MessageClass.PluginPrefix))
                { // 数据库配置插件
                    string assemblyName = GetAssemblyName(key);
                    string typeName = GetTypeName(key, MessageClass.PluginPrefix.Length);
                    string typeFullName = assemblyName + "." + typeName;
                    IMessage obj = pf.CreateMessage(key, typeFullName, Type.EmptyTypes, new object[] { });// 创建插件
                    if (obj != null)
                    {
                        MessageClass mbc = new MessageClass(obj.PluginKey, typeFullName, mi, mb);
                        try
                        {
                            // Build must run before MessageBox is read. A MessageException from
                            // Build is passed on to the caller.
                            mbc.Build();
                            return mbc.MessageBox;
                        }
                        catch (MessageException mex)
                        {
                            throw mex;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns a CustomClass for the first custom-class plugin the factory can create, or null.
        /// The created object supplies only PluginKey and PluginName; the returned object is a new
        /// CustomClass carrying the decoded arguments.
        /// </summary>
        public static IClass LoadClassPlugins()
        {
            PluginFactory pf = new PluginFactory();
            foreach (string key in Common.GetConfigAllKeys())
            {
                if (key.StartsWith(CustomClass.PluginPrefix))
                { // 数据库配置插件
                    string assemblyName = GetAssemblyName(key);
                    string typeName = GetTypeName(key, CustomClass.PluginPrefix.Length);
                    string typeFullName = assemblyName + "." + typeName;
                    string pluginKey = key.Substring(CustomClass.PluginPrefix.Length);
                    string className = Common.GetConfigValue(pluginKey + CustomClass_SuffixClassName);
                    string arguments = Common.GetConfigValue(pluginKey + CustomClass_SuffixArguments);
                    // Arguments are stored compressed and Base64-encoded, and are decoded to
                    // object[] before being passed to the constructor.
                    object[] objs = GetObjectsByBytes(StringCompress.DecompressFromBase64String(arguments));
                    IClass obj = pf.CreateClass(key, typeFullName, new Type[] { typeof(string), typeof(string), typeof(object[]) }, new object[] { pluginKey, className, objs });// 创建插件
                    if (obj != null)
                    {
                        CustomClass mbc = new CustomClass(obj.PluginKey, obj.PluginName, objs);
                        try
                        {
                            return mbc;
                        }
                        catch (MessageException mex)
                        {
                            throw mex;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Unlike LoadMessagePlugins, the type name here uses pluginKey as given, without removing
        /// trailing digits.
        /// </summary>
        public static IMessage GetMessageFormPlugin(string pluginKey)
        {
            PluginFactory pf = new PluginFactory();
            string fullKey = MessageClass.PluginPrefix + pluginKey; ;
            IMessage plugin = pf.CreateMessage(fullKey, GetAssemblyName(fullKey) + "." + pluginKey, Type.EmptyTypes, new object[] { });
            return plugin;
        }
        /// <summary>
        /// Creates an ordinary-program plugin through its six-parameter constructor. The type name
        /// is the assembly name plus pluginKey.
        /// </summary>
        public static IApplication GetApplicationPlugin(string pluginKey, string pluginName, string uri, bool isFile, string arguments, Image image = null)
        {
            PluginFactory pf = new PluginFactory();
            string fullKey = ApplicationClass.PluginPrefix + pluginKey;
            IApplication plugin = pf.CreateApplication(fullKey, GetAssemblyName(fullKey) + "." + pluginKey,
                 new Type[] { typeof(string), typeof(string), typeof(string), typeof(bool), typeof(string), typeof(Image) },
                            new object[] { pluginKey, pluginName, uri, isFile, arguments, image });
            return plugin;
        }
        /// <summary>
        /// Creates a custom-class plugin with the fixed class name "CustomerClass" and the caller's
        /// arguments.
        /// </summary>
        public static IClass GetClassPlugin(string pluginKey, object[] arguments)
        {
            PluginFactory pf = new PluginFactory();
            string fullKey = CustomClass.PluginPrefix + pluginKey;
            IClass plugin = pf.CreateClass(fullKey, GetAssemblyName(fullKey) + "." + pluginKey,
                 new Type[] { typeof(string), typeof(string), typeof(object[]) },
                            new object[] { pluginKey, "CustomerClass", arguments });
            return plugin;
        }
        /// <summary>
        /// The configuration key is built with ApplicationClass.AuthPluginPrefix, and the plugin is
        /// created with its parameterless constructor.
        /// </summary>
        public static IAuthentication GetAuthenticationPlugin(string pluginKey)
        {
            PluginFactory pf = new PluginFactory();
            string fullKey = ApplicationClass.AuthPluginPrefix + pluginKey;
            IAuthentication plugin = pf.CreateAuthentication(fullKey, GetAssemblyName(fullKey) + "." + pluginKey, Type.EmptyTypes, new object[] { });
            return plugin;
        }

        /// <summary>
        /// Selects the type name from the key. Keys starting with PluginSuffix_List minus its first
        /// character (case ignored) use that type; all others use PluginSuffix_Menu minus its first
        /// character. The type is created in the key's assembly with pluginKey as the only
        /// constructor argument.
        /// </summary>
        public static IUserinterface GetUserinterfacePlugin(string pluginKey)
        {
            PluginFactory pf = new PluginFactory();
            string fullKey = UserinterfaceClass.PluginPrefix + pluginKey;
            string pluginType = UserinterfaceClass.PluginSuffix_Menu.Substring(1);
            if (pluginKey.StartsWith(UserinterfaceClass.PluginSuffix_List.Substring(1), StringComparison.InvariantCultureIgnoreCase)) pluginType = UserinterfaceClass.PluginSuffix_List.Substring(1);
            string typeFullName = GetAssemblyName(fullKey) + "." + pluginType;
            IUserinterface plugin = pf.CreateUserinterface(fullKey, typeFullName, new Type[] { typeof(string) }, new object[] { pluginKey });
            return plugin;
        }
        public static IClass GetCustomClassPlugin(string pluginKey)
        {
            PluginFactory pf = new PluginFactory();
            string fullKey = CustomClass.PluginPrefix + pluginKey;
            // These keys use CustomClass's own suffix constants, not the CustomClass_ constants
            // declared in this class.
            string className = Common.GetConfigValue(pluginKey + CustomClass.PluginSuffix_ClassName);
            string arguments = Common.GetConfigValue(pluginKey + CustomClass.PluginSuffix_Arguments);
            object[] objs = GetObjectsByBytes(StringCompress.DecompressFromBase64String(arguments));
            IClass plugin = null;
            // Uses the object[] constructor when arguments decode to something, and the
            // parameterless constructor otherwise.
            if (objs != null)
            {
                plugin = pf.CreateClass(fullKey, GetAssemblyName(fullKey) + "." + className, new Type[] { typeof(object[]) }, new object[] { objs });
            }
            else
                plugin = pf.CreateClass(fullKey, GetAssemblyName(fullKey) + "." + className, Type.EmptyTypes, new object[] { });
            return plugin;
        }
        public static List<string> GetMessagePluginNames()
        {
            return GetPluginNames(MessageClass.PluginPrefix);
        }
        public static List<string> GetApplicationPluginNames()
        {
            return GetPluginNames(ApplicationClass.PluginPrefix);
        }
        public static List<string> GetAuthenticationPluginNames()
        {
            return GetPluginNames(ApplicationClass.AuthPluginPrefix);
        }
        public static List<string> GetUserinterfacePluginNames()
        {
            return GetPluginNames(UserinterfaceClass.PluginPrefix);
        }
        public static List<string> GetCustomClassPluginNames()
        {
            return GetPluginNames(CustomClass.PluginPrefix);
        }
        /// <summary>
        /// Returns the part after pluginPrefix of every matching key, in the order
        /// Common.GetConfigAllKeys gives them. The match is case-sensitive.
        /// </summary>
        public static List<string> GetPluginNames(string pluginPrefix)
        {
            List<string> list = new List<string>();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.StartsWith(pluginPrefix))
                { // 数据库配置插件
                    list.Add(key.Substring(pluginPrefix.Length));
                }
            }
            return list;
        }
        /// <summary>
        /// Same filter as GetPluginNames, but returns whole keys.
        /// </summary>
        public static List<string> GetConfigKeysStartsWith(string prefix)
        {
            List<string> list = new List<string>();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix))
                { // 数据库配置插件
                    list.Add(key);
                }
            }
            return list;
        }
        /// <summary>
        /// Matching settings get values read straight from ConfigurationManager.AppSettings rather
        /// than Common.GetConfigValue, and get no children.
        /// </summary>
        public static List<AppSetting> GetConfigsStartsWithAndContains(string prefix, string mid)
        {
            List<AppSetting> list = new List<AppSetting>();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix) && key.Contains(mid))
                {
                    list.Add(new AppSetting(key, ConfigurationManager.AppSettings[key]));
                }
            }
            return list;
        }
        /// <summary>
        /// Like GetConfigsStartsWithAndContains, but the key must end with suffix; values come from
        /// AppSettings and no children are attached.
        /// </summary>
        public static List<AppSetting> GetConfigsEndsWithAndContains(string suffix, string mid)
        {
            List<AppSetting> list = new List<AppSetting>();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.EndsWith(suffix) && key.Contains(mid))
                {
                    list.Add(new AppSetting(key, ConfigurationManager.AppSettings[key]));
                }
            }
            return list;
        }
        /// <summary>
        /// Returns one AppSetting per key that starts with prefix. Its children are all keys
        /// starting with that key's remainder, which is the plugin key used in sibling names.
        /// Matching is by plain prefix, so the children are every key that starts with that
        /// remainder.
        /// </summary>
        public static List<AppSetting> GetConfigsStartsWith(string prefix)
        {
            List<AppSetting> list = new List<AppSetting>();
            List<string> keys = Common.GetConfigAllKeys();
            AppSetting obj = null;
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix))
                { // 数据库配置插件
                    obj = new AppSetting(key, Common.GetConfigValue(key));
                    foreach (string key1 in keys)
                    {
                        if (key1.StartsWith(key.Substring(prefix.Length)))
                        {
                            obj.Children.Add(new AppSetting(key1, Common.GetConfigValue(key1)));
                        }
                    }
                    list.Add(obj);
                }
            }
            return list;
        }
        /// <summary>
        /// Returns one AppSetting per key ending in suffix, with children that share its stem and
        /// do not end in suffix. Example: suffix "_ToolStripType", key "M1_ToolStripType" → stem
        /// "M1", with children such as "M1_ToolStrip" and "M1_ToolStripName". Matching is by plain
        /// prefix, so any key beginning with "M1" counts.
        /// </summary>
        public static List<AppSetting> GetConfigsEndsWith(string suffix)
        {
            List<AppSetting> list = new List<AppSetting>();
            List<string> keys = Common.GetConfigAllKeys();
            AppSetting obj = null;
            string prefix;
            foreach (string key in keys)
            {
                if (key.EndsWith(suffix))
                { // 数据库配置插件
                    obj = new AppSetting(key, Common.GetConfigValue(key));
                    prefix = key.Substring(0, key.Length - suffix.Length);
                    foreach (string key1 in keys)
                    {
                        if (key1.StartsWith(prefix) && !key1.EndsWith(suffix))
                        {
                            obj.Children.Add(new AppSetting(key1, Common.GetConfigValue(key1)));
                        }
                    }
                    list.Add(obj);
                }
            }
            return list;
        }
        /// <summary>
        /// Keys that both start with prefix and end with suffix, without children.
        /// </summary>
        public static List<AppSetting> GetConfigsBetweens(string prefix, string suffix)
        {
            List<AppSetting> list = new List<AppSetting>();
            List<string> keys = Common.GetConfigAllKeys();
            foreach (string key in keys)
            {
                if (key.StartsWith(prefix) && key.EndsWith(suffix))
                {
                    list.Add(new AppSetting(key, Common.GetConfigValue(key)));
                }
            }
            return list;
        }

        /// <summary>
        /// Returns null if the file is missing. CreateInstance ignores case, uses the public
        /// parameterless constructor and returns null when the type is not found.
        /// </summary>
        public static object GetInstance(string assemblyFile, string typeFullName)
        {
            if (!File.Exists(assemblyFile)) return null;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            return assembly.CreateInstance(typeFullName, true);//建立newObject类的实例（可以实即为上下文一中的InvokeMember方法的具体实例）
        }
        /// <summary>
        /// Only assemblies already loaded in the current AppDomain are searched, so this does not
        /// load anything from disk.
        /// </summary>
        public static object GetInstanceInCurrentAppDomain(string assName, string typeFullName)
        {
            Assembly assembly = GetAssemblyByAssemblyName(assName);
            if (assembly != null)
            {
                return assembly.CreateInstance(typeFullName, true);//建立newObject类的实例（可以实即为上下文一中的InvokeMember方法的具体实例）
            }
            return null;
        }
        /// <summary>
        /// Scans every type of every loaded assembly, compares full names case-insensitively, and
        /// creates the first match. It returns null when none matches.
        /// </summary>
        public static object GetInstanceInCurrentAppDomain(string typeFullName)
        {
            Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();//获取当前加载的所有程序集
            foreach (Assembly assembly in assemblys)
            {
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    if (type.FullName.ToLower() == typeFullName.ToLower())
                    {
                        return assembly.CreateInstance(typeFullName, true);//建立newObject类的实例
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 内部方式动态调用
        /// </summary>
        /// <param name="assemblyFile">程序集文件路径</param>
        /// <param name="typeFullName">类型全名</param>
        /// <param name="memberName">成员名称</param>
        /// <param name="bindingFlag">成员实例绑定标志</param>
        /// <param name="target">目标对象</param>
        /// <param name="args">调用参数</param>
        /// <returns>返回值</returns>
        public static object InvokeMember(string assemblyFile, string typeFullName, string memberName, BindingFlags bindingFlag, object target, object[] args)
        {
            // Loads assemblyFile, creates an instance of typeFullName only to learn its Type, and
            // then invokes memberName on target with the given flags. The created instance is not
            // the call target unless the caller passes it, so static calls pass null. It returns
            // null when the file or type is missing.
            if (!File.Exists(assemblyFile)) return null;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            if (assembly != null)
            {
                object instance = assembly.CreateInstance(typeFullName, true);//建立newObject类的实例（可以实即为上下文一中的InvokeMember方法的具体实例）
                if (instance != null)
                {
                    return instance.GetType().InvokeMember(memberName, bindingFlag, null, target, args);
                }
            }
            return null;
        }
        /// <summary>
        /// 内部方式动态调用
        /// </summary>
        /// <param name="assemblyFile">程序集文件路径</param>
        /// <param name="typeFullName">类型全名</param>
        /// <param name="memberName">成员名称</param>
        /// <param name="args">调用参数</param>
        /// <returns>返回值</returns>
        public static object InvokeInstanceMember(string assemblyFile, string typeFullName, string memberName, object[] args)
        {
            // Same as InvokeMember, except the freshly created instance is the call target and the
            // lookup is restricted to public instance members, ignoring case.
            if (!File.Exists(assemblyFile)) return null;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            if (assembly != null)
            {
                object instance = assembly.CreateInstance(typeFullName, true);//建立newObject类的实例（可以实即为上下文一中的InvokeMember方法的具体实例）
                if (instance != null)
                {
                    return instance.GetType().InvokeMember(memberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod, null, instance, args);
                }
            }
            return null;
        }
        /// <summary>
        /// 内部方式动态调用
        /// </summary>
        /// <param name="assemblyFile">程序集文件路径</param>
        /// <param name="typeFullName">类型全名</param>
        /// <param name="memberName">成员名称</param>
        /// <param name="args">调用参数</param>
        /// <returns>返回值</returns>
        public static object InvokeStaticMember(string assemblyFile, string typeFullName, string memberName, object[] args)
        {
            // Passes a null target with public static flags, so the member must be static. An
            // instance is still created in InvokeMember to obtain the type.
            return InvokeMember(assemblyFile, typeFullName, memberName, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, args);
        }
        public static FieldInfo GetField(string assemblyFile, string typeFullName, string fieldName, BindingFlags bindingFlag)
        {
            // Like InvokeMember, this needs the type to be creatable, because the type is obtained
            // from a created instance rather than from assembly.GetType.
            if (!File.Exists(assemblyFile)) return null;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            if (assembly != null)
            {
                object instance = assembly.CreateInstance(typeFullName, true);//建立newObject类的实例（可以实即为上下文一中的InvokeMember方法的具体实例）
                if (instance != null)
                {
                    return instance.GetType().GetField(fieldName, bindingFlag);
                }
            }
            return null;
        }

        public static FieldInfo GetInstanceField(string assemblyFile, string typeFullName, string fieldName)
        {
            return GetField(assemblyFile, typeFullName, fieldName, (BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public));
        }
        public static FieldInfo GetStaticField(string assemblyFile, string typeFullName, string fieldName)
        {
            return GetField(assemblyFile, typeFullName, fieldName, (BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public));
        }
        public static EventInfo GetEvent(string assemblyFile, string typeFullName, string eventName, BindingFlags bindingFlag)
        {
            // Type lookup ignores case and creates no instance. Null is returned for a missing
            // file, type or event.
            if (!File.Exists(assemblyFile)) return null;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            if (assembly != null)
            {
                Type type = assembly.GetType(typeFullName, false, true);
                if (type != null)
                {
                    return type.GetEvent(eventName, bindingFlag);
                }
            }
            return null;
        }

        public static EventInfo GetInstanceEvent(string assemblyFile, string typeFullName, string eventName)
        {
            return GetEvent(assemblyFile, typeFullName, eventName, (BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public));
        }
        public static EventInfo GetStaticEvent(string assemblyFile, string typeFullName, string eventName)
        {
            return GetEvent(assemblyFile, typeFullName, eventName, (BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public));
        }
        /// <summary>
        /// 获取类型方法
        /// </summary>
        /// <param name="assemblyFile">程序集路径</param>
        /// <param name="typeFullName">类型全名</param>
        /// <param name="methodName">方法名</param>
        /// <param name="bindingFlag">绑定标识</param>
        /// <returns></returns>
        public static MethodInfo GetMethod(string assemblyFile, string typeFullName, string methodName, BindingFlags bindingFlag)
        {
            // Returns null for a missing file or type. Because GetMethod is called with flags, it
            // can throw AmbiguousMatchException when several overloads match. SetItemLists and
            // SetContainers use this method to find event handlers.
            if (!File.Exists(assemblyFile)) return null;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            if (assembly != null)
            {
                Type type = assembly.GetType(typeFullName, false, true);
                if (type != null)
                {
                    return type.GetMethod(methodName, bindingFlag);
                }
            }
            return null;
        }
        public static MethodInfo GetInstanceMethod(string assemblyFile, string typeFullName, string methodName)
        {
            return GetMethod(assemblyFile, typeFullName, methodName, (BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public));
        }
        public static MethodInfo GetStaticMethod(string assemblyFile, string typeFullName, string methodName)
        {
            return GetMethod(assemblyFile, typeFullName, methodName, (BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public));
        }

        public static PropertyInfo GetProperty(string assemblyFile, string typeFullName, string propertyName, BindingFlags bindingFlag)
        {
            // Same lookup pattern as GetMethod, returning the property that matches the binding
            // flags.
            if (!File.Exists(assemblyFile)) return null;
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            if (assembly != null)
            {
                Type type = assembly.GetType(typeFullName, false, true);
                if (type != null)
                {
                    return type.GetProperty(propertyName, bindingFlag);
                }
            }
            return null;
        }
        public static PropertyInfo GetInstanceProperty(string assemblyFile, string typeFullName, string propertyName)
        {
            return GetProperty(assemblyFile, typeFullName, propertyName, (BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public));
        }
        public static PropertyInfo GetStaticProperty(string assemblyFile, string typeFullName, string propertyName)
        {
            return GetProperty(assemblyFile, typeFullName, propertyName, (BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public));
        }
        /// <summary>
        /// The Obsolete attribute with error true makes any call to this method a compile error.
        /// </summary>
        [Obsolete("由于程序集的隔离，无法获得非本程序集的运行时对象（句柄）", true)]
        public static ToolStrip LoadToolStrip(string assName, string typeFullName)
        {
            Assembly assembly = GetAssemblyByAssemblyName(assName);
            if (assembly != null)
            {
                object obj = assembly.CreateInstance(typeFullName, true);//建立newObject类的实例（可以实即为上下文一中的InvokeMember方法的具体实例）
                return obj as ToolStrip;
            }
            return null;
        }
        /// <summary>
        /// Also marked obsolete as an error, so it cannot be called from compiled code.
        /// </summary>
        [Obsolete("由于程序集的隔离，无法获得非本程序集的运行时对象（句柄）", true)]
        public static ListControl LoadListControl(string assName, string typeFullName)
        {
            Assembly assembly = GetAssemblyByAssemblyName(assName);
            if (assembly != null)
            {
                object obj = assembly.CreateInstance(typeFullName, true);//建立newObject类的实例（可以实即为上下文一中的InvokeMember方法的具体实例）
                return obj as ListControl;
            }
            return null;
        }
        /// <summary>
        /// Returns the first type in any loaded assembly whose full name matches, ignoring case, or
        /// null.
        /// </summary>
        public static Type GetTypeByFullNameInCurrentAppDomain(string typeFullName)
        {
            Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();//获取当前加载的所有程序集
            foreach (Assembly assembly in assemblys)
            {
                Type type = assembly.GetType(typeFullName, false, true);
                if (type != null) return type;
            }
            return null;
        }
        /// <summary>
        /// Finds the first list entry whose key starts with pluginKey and returns the part before
        /// ':' of its _ListControl value. Example "App.MainForm:panel1.list1" gives "App.MainForm".
        /// It returns "" when nothing matches.
        /// </summary>
        public static string GetListUIFormClassFullName(string pluginKey)
        {
            List<AppSetting> list = GetListControlsConfig();
            foreach (var item in list)
            {
                if (item.Key.StartsWith(pluginKey))
                {
                    foreach (var child in item.Children)
                    {
                        if (child.Key.EndsWith(ListControl_SuffixListControl))
                        {
                            if (child.Value != "")
                            {
                                string[] infos = child.Value.Split(':');
                                if (infos.Length > 1)
                                {
                                    return infos[0];
                                }
                            }
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Menu counterpart of GetListUIFormClassFullName: the part before ':' of the first
        /// matching _ToolStrip value, or "".
        /// </summary>
        public static string GetMenuUIFormClassFullName(string pluginKey)
        {
            List<AppSetting> list = GetToolStripsConfig();
            foreach (var item in list)
            {
                if (item.Key.StartsWith(pluginKey))
                {
                    foreach (var child in item.Children)
                    {
                        if (child.Key.EndsWith(ToolStrip_SuffixToolStrip))
                        {
                            if (child.Value != "")
                            {
                                string[] infos = child.Value.Split(':');
                                if (infos.Length > 1)
                                {
                                    return infos[0];
                                }
                            }
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Fills the list controls of ui from list entries and wires their events. It runs only
        /// when the number of entries equals ui.Lists.Count. Each entry's _Data children become the
        /// list's DataSource; an _Event child names a static handler in plugins\&lt;first segment
        /// of the class&gt;.dll, bound to the entry's event type.
        /// </summary>
        public static void SetItemLists(UserinterfaceInfo ui, List<AppSetting> items)
        {
            if (items.Count == 0 || ui.Lists.Count != items.Count) return;
            string listControlFormType = "";
            Type delegateType = null;
            string uiEventClass = "";
            string uiEventName = "";
            string uiEventArgs = "";
            IList data = new List<object>();
            foreach (AppSetting setting in items)
            {
                if (setting == null) continue;
                // Data is rebuilt for each entry. The target name, event class and delegate type
                // are not reset and carry over to the next entry when it lacks those children.
                data = new List<object>();
                foreach (AppSetting child in setting.Children)
                {
                    if (child == null) continue;
                    if (child.Key.EndsWith(ListControl_SuffixListControl))
                    {
                        if (child.Value != "")
                        {
                            listControlFormType = child.Value;
                            string[] infos = listControlFormType.Split(':');
                            if (infos.Length > 1)
                            {
                                ui.ClassFullName = infos[0];
                            }
                        }
                    }
                    // Contains rather than EndsWith lets numbered keys such as "L1_Data1" and
                    // "L1_Data2" all add their value.
                    if (child.Key.Contains(UI_SuffixData))
                    { // 数据
                        data.Add(child.Value);
                    }
                    if (child.Key.EndsWith(UI_SuffixEventType))
                    {
                        delegateType = GetTypeByFullNameInCurrentAppDomain(child.Value);
                    }
                    if (child.Key.EndsWith(UI_SuffixEventClass))
                    {
                        uiEventClass = child.Value;
                    }
                    if (child.Key.EndsWith(UI_SuffixEventName))
                    {
                        uiEventName = child.Value;
                    }
                    if (child.Key.EndsWith(UI_SuffixEventArgs))
                    {
                        uiEventArgs = child.Value;
                    }
                    // Handler wiring happens when the _Event child is visited, so the event class
                    // and type children must come before it in key order.
                    if (child.Key.EndsWith(UI_SuffixEvent) && uiEventClass != "")
                    {
                        string uiEvent = child.Value;
                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "plugins")) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "plugins");
                        // The handler DLL is named after the first segment of the event class. For
                        // example, "Demo.Events.Handlers" is looked up as plugins\Demo.dll.
                        string fileName = AppDomain.CurrentDomain.BaseDirectory + "plugins\\" + uiEventClass.Split('.')[0] + ".dll";
                        if (File.Exists(fileName))
                        {
                            MethodInfo plugLoad = GetMethod(fileName, uiEventClass, uiEvent, (BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public));
                            if (listControlFormType != "" && delegateType != null && plugLoad != null)
                            {
                                // The handler method must be public static and match the delegate
                                // type's signature, or Delegate.CreateDelegate throws.
                                Delegate del = Delegate.CreateDelegate(delegateType, plugLoad);
                                if (del != null)
                                {
                                    ui.SetListEvent(listControlFormType, del, uiEventName);
                                }
                            }
                        }
                    }
                }
                // The target list is found by the whole _ListControl value, and its DataSource is
                // replaced by the collected strings.
                ListControl list = ui.GetListControlByName(listControlFormType);
                if (list != null) list.DataSource = data;
            }
        }
        /// <summary>
        /// 菜单等容器
        /// </summary>
        /// <param name="ui"></param>
        /// <param name="items"></param>
        public static void SetContainers(UserinterfaceInfo ui, List<AppSetting> items)
        {
            // Builds menu items in ui's containers from menu entries. It runs only when the number
            // of entries equals ui.Containers.Count. Each entry adds a PluginToolStripItem with
            // optional handler and image. Then every _ToolStripItem setting whose stem starts with
            // the entry's stem gets a host item, and the items its children describe are created
            // and placed in that host's drop-down.
            if (items.Count == 0 || ui.Containers.Count != items.Count) return;
            string uiFormType = "";
            string perfix = "";
            ToolStrip parent = null;
            ToolStripItem item = null;
            Type delegateType = null;
            string uiEventClass = "";
            string uiEventName = "";
            string uiEventArgs = "";
            string eventType = "";
            string eventClass = "";
            string eventName = "";
            string uiEvent = "";
            string eventArgs = "";
            string text = "";
            string name = "";
            string img = "";
            foreach (AppSetting setting in items)
            {
                foreach (AppSetting child in setting.Children)
                {
                    // The _ToolStrip child sets the stem that the exact-key checks below compare
                    // against. Only children visited after it are matched.
                    if (child.Key.EndsWith(ToolStrip_SuffixToolStrip))
                    {
                        int layoutGroupIndex = child.Key.IndexOf(ToolStrip_SuffixToolStrip);
                        perfix = child.Key.Substring(0, layoutGroupIndex);
                        if (child.Value != "")
                        {
                            uiFormType = child.Value;
                            string[] infos = uiFormType.Split(':');
                            if (infos.Length > 1)
                            {
                                ui.ClassFullName = infos[0];
                            }
                        }
                    }
                    // These values are not reset between entries, so an entry missing a child
                    // reuses the previous entry's value.
                    if (child.Key == perfix + ToolStrip_SuffixToolStripName)
                    {
                        name = child.Value;
                    }
                    if (child.Key == perfix + ToolStrip_SuffixToolStripText)
                    {
                        text = child.Value;
                    }
                    if (child.Key == perfix + UI_SuffixEventType)
                    {
                        eventType = child.Value;
                    }
                    if (child.Key == perfix + UI_SuffixEventClass)
                    {
                        eventClass = child.Value;
                    }
                    if (child.Key == perfix + UI_SuffixEventName)
                    {
                        eventName = child.Value;
                    }
                    if (child.Key == perfix + UI_SuffixEvent)
                    {
                        uiEvent = child.Value;
                    }
                    if (child.Key == perfix + UI_SuffixEventArgs)
                    {
                        eventArgs = child.Value;
                    }
                    if (child.Key == perfix + ToolStrip_SuffixImage)
                    {
                        img = child.Value;
                    }
                }
                if (uiFormType != "")
                {
                    parent = ui.GetContainerByName(uiFormType);
                    if (parent != null)
                    {
                        if (name != "")
                        {
                            // The new item is added without a duplicate check, so calling this
                            // twice adds the item twice.
                            PluginToolStripItem menuItem = new PluginToolStripItem(name, text);
                            menuItem.ToolTipText = text;
                            parent.Items.Add(menuItem);
                            if (eventType != "")
                            {
                                delegateType = GetTypeByFullNameInCurrentAppDomain(eventType);
                            }
                            if (eventClass != "")
                            {
                                uiEventClass = eventClass;
                            }
                            if (eventName != "")
                            {
                                uiEventName = eventName;
                            }
                            if (eventArgs != "")
                            {
                                uiEventArgs = eventArgs;
                            }
                            if (uiEvent != "" && uiEventClass != "")
                            {
                                // Handler lookup follows the same plugins\<first segment>.dll rule
                                // as SetItemLists. The delegate is registered with ui against the
                                // container type name and item name.
                                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "plugins")) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "plugins");
                                string fileName = AppDomain.CurrentDomain.BaseDirectory + "plugins\\" + uiEventClass.Split('.')[0] + ".dll";
                                if (File.Exists(fileName))
                                {
                                    MethodInfo plugLoad = GetMethod(fileName, uiEventClass, uiEvent, (BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public));
                                    if (uiFormType != "" && delegateType != null && plugLoad != null)
                                    {
                                        Delegate del = Delegate.CreateDelegate(delegateType, plugLoad);
                                        if (del != null)
                                        {
                                            ui.SetContainerEvent(uiFormType, name, del, uiEventName, uiEventArgs);
                                        }
                                    }
                                }
                            }
                            if (img != "")
                            {
                                menuItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
                                menuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                                menuItem.Image = GetImageByBytes(StringCompress.DecompressFromBase64String(img));
                            }
                        }
                        // Event state is cleared so that sub-items do not inherit the top-level
                        // item's handler settings.
                        delegateType = null;
                        uiEventClass = "";
                        uiEventName = "";
                        uiEventArgs = "";

                        // This uses Common's GetConfigsEndsWith, not the one in this class.
                        List<AppSetting> sub = SyviZo.Engine.Common.GetConfigsEndsWith(ToolStrip_SuffixToolStripItem);
                        foreach (var s in sub)
                        {
                            if (s == null) continue;
                            string key = s.Key.Substring(0, s.Key.IndexOf(ToolStrip_SuffixToolStripItem));
                            // A host item named after the setting value is created only for
                            // settings whose stem starts with the current entry's stem and only
                            // once per name.
                            if (key.StartsWith(perfix))
                            {
                                if (!parent.Items.ContainsKey(s.Value))
                                {
                                    parent.Items.Add(new PluginToolStripItem(s.Value, s.Value));
                                }
                            }

                            bool nameFound = false;
                            bool textFound = false;
                            string n = "";
                            foreach (AppSetting chld in s.Children)
                            {
                                if (chld == null) continue;
                                // Every child key ending with "_Type" replaces item with a new
                                // instance of the named type. Children that follow configure that
                                // instance.
                                if (chld.Key.EndsWith(ToolStrip_SuffixType))
                                {
                                    item = GetInstanceInCurrentAppDomain(chld.Value) as ToolStripItem;
                                }
                                if (item != null)
                                {
                                    if (chld.Key.EndsWith("_Name"))
                                    {
                                        n = chld.Value;
                                    }
                                    // The name is applied only while the item has none, so the
                                    // first non-empty _Name value wins.
                                    if (string.IsNullOrEmpty(item.Name))
                                    {
                                        if (n != "")
                                        {
                                            item.Name = n;
                                        }
                                    }
                                    // The _Text child marks the item ready through nameFound. A
                                    // ToolStripComboBox also needs at least one _Data child,
                                    // recorded in textFound, before it is added.
                                    if (chld.Key.EndsWith(ToolStrip_SuffixText))
                                    {
                                        item.Text = chld.Value;
                                        item.ToolTipText = chld.Value;
                                        nameFound = true;
                                    }
                                    if (item is ToolStripComboBox && chld.Key.Contains(UI_SuffixData))
                                    {
                                        ((ToolStripComboBox)item).Items.Add(chld.Value);
                                        textFound = true;
                                    }
                                    // Items go only into a host that exists in parent and are
                                    // skipped if the drop-down already has that name. The flags
                                    // are cleared after an add so that later children do not add
                                    // it again.
                                    if (parent.Items[s.Value] != null)
                                    {
                                        ToolStripItemCollection dropDownItems = ((PluginToolStripItem)parent.Items[s.Value]).DropDownItems;
                                        if (item is ToolStripComboBox)
                                        {
                                            if (nameFound && textFound != false && !dropDownItems.ContainsKey(item.Name))
                                            {
                                                dropDownItems.Add(item);
                                                nameFound = textFound = false;
                                            }
                                        }
                                        else
                                        {
                                            if (nameFound && !dropDownItems.ContainsKey(item.Name))
                                            {
                                                dropDownItems.Add(item);
                                                nameFound = false;
                                            }
                                        }
                                    }
                                    if (chld.Key.EndsWith(UI_SuffixEventType))
                                    {
                                        delegateType = GetTypeByFullNameInCurrentAppDomain(chld.Value);
                                    }
                                    if (chld.Key.EndsWith(UI_SuffixEventClass))
                                    {
                                        uiEventClass = chld.Value;
                                    }
                                    if (chld.Key.EndsWith(UI_SuffixEventName))
                                    {
                                        uiEventName = chld.Value;
                                    }
                                    if (chld.Key.EndsWith(UI_SuffixEventArgs))
                                    {
                                        uiEventArgs = chld.Value;
                                    }

                                    // Sub-item handlers are attached only after the item is in the
                                    // host's drop-down, and they are registered by item name.
                                    if (chld.Key.EndsWith(UI_SuffixEvent) && uiEventClass != "")
                                    {
                                        string subEvent = chld.Value;
                                        if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "plugins")) Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "plugins");
                                        string fileName = AppDomain.CurrentDomain.BaseDirectory + "plugins\\" + uiEventClass.Split('.')[0] + ".dll";
                                        if (File.Exists(fileName))
                                        {
                                            MethodInfo plugLoad = GetMethod(fileName, uiEventClass, subEvent, (BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public));
                                            if (uiFormType != "" && delegateType != null && plugLoad != null)
                                            {
                                                if (parent.Items[s.Value] != null)
                                                {
                                                    if (((PluginToolStripItem)parent.Items[s.Value]).DropDownItems.ContainsKey(item.Name))
                                                    {
                                                        Delegate del = Delegate.CreateDelegate(delegateType, plugLoad);
                                                        if (del != null)
                                                        {
                                                            ui.SetContainerEventSub(uiFormType, item.Name, del, uiEventName, uiEventArgs);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    if (chld.Key.EndsWith(ToolStrip_SuffixImage) && chld.Value != "")
                                    {
                                        item.DisplayStyle = ToolStripItemDisplayStyle.Image;
                                        item.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                                        item.Image = GetImageByBytes(StringCompress.DecompressFromBase64String(chld.Value));
                                    }
                                }
                                else
                                {//没找到UI类型抛出错误
                                    // A child visited while no item has been created makes the
                                    // whole method throw UserinterfaceException. This also happens
                                    // when a "_Type" child names a type that is not a
                                    // ToolStripItem.
                                    throw new UserinterfaceException("找不到类：" + chld.Value, ui.GetType().FullName);
                                }
                            }
                            // Cleared for each setting, so a sub-item setting without its own
                            // "_Type" child throws instead of reusing the previous item.
                            item = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches the simple assembly name of already loaded assemblies, ignoring case, and
        /// returns null otherwise.
        /// </summary>
        public static Assembly GetAssemblyByAssemblyName(string assemblyName)
        {
            Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();//获取当前加载的所有程序集
            foreach (Assembly assembly in assemblys)
            {
                if (assembly.GetName().Name.ToLower() == assemblyName.ToLower())
                {
                    return assembly;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取菜单等容器配置
        /// </summary>
        /// <returns></returns>
        public static List<AppSetting> GetToolStripsConfig()
        {
            // Menu entries are the keys ending with _ToolStripType, each with all sibling keys of
            // its stem as children. The loaders compare this count with the number of containers
            // they were given.
            List<AppSetting> items = GetConfigsEndsWith(ToolStrip_SuffixToolStripType);
            return items;
        }
        public static List<AppSetting> GetListControlsConfig()
        {
            // List entries are the keys ending with _ListControlType, with their sibling keys as
            // children.
            List<AppSetting> items = GetConfigsEndsWith(ListControl_SuffixListControlType);
            return items;
        }
        public static void LoadObject(UserinterfaceInfo ui)
        {
            // Each matching setting's value is a file path relative to the base directory. It
            // holds a serialized plugin object whose containers and lists are appended to ui. A
            // missing file makes File.OpenRead throw.
            List<AppSetting> items = Commons.GetConfigsStartsWithAndContains(UserinterfaceClass.PluginPrefix, UserinterfaceClass.PluginMid_MenuObject);
            foreach (AppSetting item in items)
            {
                if (item == null) continue;
                using (FileStream fs = File.OpenRead(AppDomain.CurrentDomain.BaseDirectory + item.Value))
                {
                    IPlugin plugin = Common.DeserializablePluginObject(fs);
                    UIObject ob = plugin as UIObject;
                    if (ob != null)
                    {
                        if (ob.Containers.Count > 0) ui.Containers.AddRange(ob.Containers);
                        if (ob.Lists.Count > 0) ui.Lists.AddRange(ob.Lists);
                    }
                }
            }
        }
        public static string GetBase64String(byte[] data, int offset, int length)
        {
            return Convert.ToBase64String(data, offset, length);
        }
        public static byte[] GetBase64Data(string dataStr)
        {
            return Convert.FromBase64String(dataStr);
        }
        /// <summary>
        /// Turns one setting and its children into a registration object. The part of the key
        /// before the first underscore is compared with the PluginOfType constants. It returns null
        /// when the key has no underscore, the type is not one of those handled, or no sub-branch
        /// matches.
        /// </summary>
        public static IRegisterInfo GetRegisterInfo(AppSetting appSetting)
        {
            IRegisterInfo registerInfo = null;
            int start = appSetting.Key.IndexOf("_");
            if (start > -1)
            {
                string ptype = appSetting.Key.Substring(0, start);
                string key = appSetting.Key;
                string assemblyFile = appSetting.Value;
                string name = "";
                Image image = null;
                switch (ptype)
                {
                    case PluginOfType.ApplicationPlugin:
                        // Ordinary and packed programs are told apart by case-insensitive key
                        // prefixes. A key matching neither leaves registerInfo null.
                        if (appSetting.Key.StartsWith("ApplicationPlugin_AppInfo", StringComparison.InvariantCultureIgnoreCase))
                        {//普通程序
                            // Owner mode needs a child ending in _IsOwner whose value is exactly
                            // "1". Then the assembly, class, method and action settings are read
                            // instead of the uri settings.
                            if (appSetting.Children.Exists(q => q.Key.EndsWith(App_SuffixIsOwner, StringComparison.InvariantCultureIgnoreCase) && q.Value == "1"))
                            {//存在效拥者程序
                                string assName = "";
                                string classFullName = "";
                                string methodName = "";
                                string actionType = "";
                                string actionArguments = "";
                                foreach (AppSetting child in appSetting.Children)
                                {
                                    AppSetting item = child;
                                    if (item != null)
                                    {
                                        if (item.Key.EndsWith(App_SuffixAssName))
                                        {
                                            assName = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixClassFullName))
                                        {
                                            classFullName = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixMethodName))
                                        {
                                            methodName = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixActionType))
                                        {
                                            actionType = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixActionArguments))
                                        {
                                            actionArguments = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixName))
                                        {
                                            name = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixImage))
                                        {
                                            image = GetImageByBytes(StringCompress.DecompressFromBase64String(item.Value));
                                        }
                                    }
                                }
                                registerInfo = new AppRegisterInfo(key, assemblyFile, assName, classFullName, methodName, actionType, actionArguments, name, image);
                            }
                            else
                            {
                                string uri = "";
                                string arguments = "";
                                bool isFile = false;
                                foreach (AppSetting child in appSetting.Children)
                                {
                                    AppSetting item = child;
                                    if (item != null)
                                    {
                                        if (item.Key.EndsWith(App_SuffixUri))
                                        {
                                            uri = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixIsFile))
                                        {
                                            // IsFile is true only for the exact value "1".
                                            isFile = item.Value == "1" ? true : false;
                                        }
                                        if (item.Key.EndsWith(App_SuffixArguments))
                                        {
                                            arguments = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixName))
                                        {
                                            name = item.Value;
                                        }
                                        if (item.Key.EndsWith(App_SuffixImage))
                                        {
                                            image = GetImageByBytes(StringCompress.DecompressFromBase64String(item.Value));
                                        }
                                    }
                                }
                                registerInfo = new AppRegisterInfo(key, assemblyFile, uri, isFile, arguments, name, image);
                            }
                        }
                        else if (appSetting.Key.StartsWith("ApplicationPlugin_PackAppInfo", StringComparison.InvariantCultureIgnoreCase))
                        {//打包程序
                            string rar = "";
                            string dir = "";
                            string exeFile = "";
                            string arguments = "";
                            foreach (AppSetting child in appSetting.Children)
                            {
                                AppSetting item = child;
                                if (item != null)
                                {
                                    if (item.Key.EndsWith(PackApp_SuffixRar))
                                    {
                                        rar = item.Value;
                                    }
                                    if (item.Key.EndsWith(PackApp_SuffixDir))
                                    {
                                        dir = item.Value;
                                    }
                                    if (item.Key.EndsWith(PackApp_SuffixExeFile))
                                    {
                                        exeFile = item.Value;
                                    }
                                    if (item.Key.EndsWith(PackApp_SuffixArguments))
                                    {
                                        arguments = item.Value;
                                    }
                                    if (item.Key.EndsWith(PackApp_SuffixName))
                                    {
                                        name = item.Value;
                                    }
                                    if (item.Key.EndsWith(PackApp_SuffixImage))
                                    {
                                        image = GetImageByBytes(StringCompress.DecompressFromBase64String(item.Value));
                                    }
                                }
                            }

                            // The packed-program registration keeps the raw arguments. No brace
                            // expression is resolved here.
                            registerInfo = new PackAppRegisterInfo(key, assemblyFile, rar, dir, exeFile, arguments, name, image);
                        }
                        break;
                    case PluginOfType.MessagePlugin :
                        bool isWeb = false;
                        string messageSource = "";
                        string defaultMessageSource = "";
                        foreach (AppSetting child in appSetting.Children)//消息通知程序
                        {
                            AppSetting item = child;
                            if (item != null)
                            {
                                if (item.Key.EndsWith(Msg_SuffixIsWeb))
                                {
                                    isWeb = item.Value == "1" ? true : false;
                                }
                                if (item.Key.EndsWith(Msg_SuffixMessageSource))
                                {
                                    messageSource = item.Value;
                                }
                                if (item.Key.EndsWith(Msg_SuffixDefaultMessageSource))
                                {
                                    defaultMessageSource = item.Value;
                                }
                            }
                        }
                        registerInfo = new MsgRegisterInfo(key, assemblyFile, isWeb, messageSource, defaultMessageSource);
                        break;
                    case PluginOfType.AuthPlugin :
                        bool needAuth = false;
                        string username = "";
                        string password = "";
                        foreach (AppSetting child in appSetting.Children)//验证程序
                        {
                            AppSetting item = child;
                            if (item != null)
                            {
                                if (item.Key.EndsWith(Auth_SuffixNeedAuth))
                                {
                                    needAuth = item.Value == "1" ? true : false;
                                }
                                if (item.Key.EndsWith(Auth_SuffixUsername))
                                {
                                    username = item.Value;
                                }
                                if (item.Key.EndsWith(Auth_SuffixPassword))
                                {
                                    password = item.Value;
                                }
                            }
                        }
                        registerInfo = new AuthRegisterInfo(key, assemblyFile, needAuth, username, password);
                        break;
                    case PluginOfType.UserinterfacePlugin :
                        // One event record is shared by the whole call. When several event
                        // children exist, the last value of each kind wins.
                        UiEventRegInfo eventData = new UiEventRegInfo();
                        if (appSetting.Key.StartsWith("UserinterfacePlugin_MenuInfo", StringComparison.InvariantCultureIgnoreCase))//自定义菜单插件
                        {
                            string classType = "";
                            string className = "";
                            string classText = "";
                            string classImg = "";
                            int classIndex = 0;
                            List<string> classData = new List<string>();
                            List<UiSubMenuRegInfo> subMenuInfos = new List<UiSubMenuRegInfo>();
                            foreach (AppSetting child in appSetting.Children)
                            {
                                AppSetting item = child;
                                if (item != null)
                                {
                                    // classText is filled from the _ToolStripName child and
                                    // classImg from the _ToolStripText child. The image argument
                                    // passed below stays null in this branch.
                                    if (item.Key.EndsWith(ToolStrip_SuffixToolStripType))
                                    {
                                        classType = item.Value;
                                    }
                                    if (item.Key.EndsWith(ToolStrip_SuffixToolStrip))
                                    {
                                        className = item.Value;
                                    }
                                    if (item.Key.EndsWith(ToolStrip_SuffixToolStripName))
                                    {
                                        classText = item.Value;
                                    }
                                    if (item.Key.EndsWith(ToolStrip_SuffixToolStripText))
                                    {
                                        classImg = item.Value;
                                    }
                                    if (item.Key.EndsWith(ToolStrip_SuffixToolStripIndex))
                                    {
                                        int num;
                                        // A non-numeric index keeps 0.
                                        if (int.TryParse(item.Value, out num)) classIndex = num;
                                    }
                                    if (item.Key.Contains(UI_SuffixData))
                                    {
                                        classData.Add(item.Value);
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventType))
                                    {
                                        eventData.EventDelegate = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventClass))
                                    {
                                        eventData.EventClass = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventName))
                                    {
                                        eventData.EventName = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventArgs))
                                    {
                                        eventData.EventArguments = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEvent))
                                    {
                                        eventData.Event = item.Value;
                                    }
                                }
                            }

                            // The sub-menu list is passed empty, because nothing in this branch
                            // adds to it.
                            registerInfo = new UiMenuRegisterInfo(key, assemblyFile, classType, className, classText, classImg, classIndex, image, classData, eventData, subMenuInfos);
                        }
                        else if (appSetting.Key.StartsWith("UserinterfacePlugin_ListInfo", StringComparison.InvariantCultureIgnoreCase))
                        {//自定义列表插件
                            string classType = "";
                            string className = "";
                            List<string> classData = new List<string>();
                            foreach (AppSetting child in appSetting.Children)
                            {
                                AppSetting item = child;
                                if (item != null)
                                {
                                    if (item.Key.EndsWith(ListControl_SuffixListControlType))
                                    {
                                        classType = item.Value;
                                    }
                                    if (item.Key.EndsWith(ListControl_SuffixListControl))
                                    {
                                        className = item.Value;
                                    }
                                    if (item.Key.Contains(UI_SuffixData))
                                    {
                                        classData.Add(item.Value);
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventType))
                                    {
                                        eventData.EventDelegate = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventClass))
                                    {
                                        eventData.EventClass = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventName))
                                    {
                                        eventData.EventName = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEventArgs))
                                    {
                                        eventData.EventArguments = item.Value;
                                    }
                                    if (item.Key.EndsWith(UI_SuffixEvent))
                                    {
                                        eventData.Event = item.Value;
                                    }
                                }
                            }

                            registerInfo = new UiListRegisterInfo(key, assemblyFile, classType, className, classData, eventData);
                        }
                        break;
                    case PluginOfType.ClassPlugin :
                        string _className = "";
                        object[] arguments1 = null;
                        foreach (AppSetting child in appSetting.Children)
                        {
                            AppSetting item = child;
                            if (item != null)
                            {
                                if (item.Key.EndsWith(CustomClass_SuffixClassName))
                                {
                                    _className = item.Value;
                                }
                                if (item.Key.EndsWith(CustomClass_SuffixArguments))
                                {
                                    // Class arguments are decompressed and deserialized into
                                    // object[]. When no _Arguments child exists, null is passed.
                                    arguments1 = GetObjectsByBytes(StringCompress.DecompressFromBase64String(item.Value));
                                }
                            }
                        }

                        registerInfo = new ClassRegisterInfo(key, assemblyFile, _className, arguments1);
                        break;
                }
            }
            return registerInfo;
        }
        #endregion

        #endregion
    }
}
