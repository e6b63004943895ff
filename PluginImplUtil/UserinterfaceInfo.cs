/*
 * Holds the host's menu containers (ToolStrip) and list controls that are exposed to a plugin, and
 * attaches plugin handlers to them. Controls are found by index or by case-insensitive name. For a
 * list control, the event name and handler are stored as an EventHelper in its Tag. For a menu
 * item, the argument string goes into its Tag as a one-element object array, and the handler is
 * attached through reflection to the event with the given name. An out-of-range index, unknown
 * container, missing item or unknown event does nothing and raises no error.
 */
using System;
using System.Collections.Generic;
using SyviZo.Interface;
using System.Windows.Forms;
using System.Reflection;
using SyviZo.Engine;

namespace PluginImplUtil
{
    /// <summary>
    /// 用户界面信息类
    /// </summary>
    [Serializable]
    public class UserinterfaceInfo : IUserinterfaceInfo
    {
        #region IUserinterfaceInfo 成员

        private String pluginName;
        private String classFullName;
        /// <summary>
        /// Exposed through Containers; replacing the list through the setter changes what the index
        /// overloads refer to.
        /// </summary>
        private List<ToolStrip> containers;
        private List<ListControl> lists;

        /// <summary>
        /// 插件名称
        /// </summary>
        public string PluginName
        {
            get { return pluginName; }
            set { pluginName = value; }
        }

        /// <summary>
        /// 插件类名
        /// </summary>
        public string ClassFullName
        {
            get { return classFullName; }
            set { classFullName = value; }
        }

        /// <summary>
        /// 用户界面中的菜单容器列表
        /// </summary>
        public List<ToolStrip> Containers
        {
            get { return containers; }
            set { containers = value; }
        }

        /// <summary>
        /// 用户界面中搜索框列表
        /// </summary>
        public List<ListControl> Lists
        {
            get { return lists; }
            set { lists = value; }
        }

        /// <summary>
        /// 根据搜索框名称查找搜索框
        /// </summary>
        /// <param name="name">搜索框名称</param>
        /// <returns>搜索框</returns>
        public ListControl GetListControlByName(string name)
        {
            // Returns null when no control matches; if two names differ only in case, the first
            // one in the list wins.
            return lists.Find(a => a.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// 根据菜单容器名称查找菜单容器
        /// </summary>
        /// <param name="name">菜单容器名称</param>
        /// <returns>菜单容器</returns>
        public ToolStrip GetContainerByName(string name)
        {
            return containers.Find(a => a.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// 设置指定的搜索框事件
        /// </summary>
        /// <param name="index">搜索框索引</param>
        /// <param name="handler">处理事件</param>
        /// <param name="eveName">事件名称</param>
        public void SetListEvent(int index, Delegate handler, string eveName)
        {
            // Valid indexes run from 0 to Count - 1; any other index returns without changing
            // anything.
            if (index < 0 || index > lists.Count - 1)
                return;

            // Only stores the pairing and subscribes nothing; an EventHelper already in Tag is
            // replaced.
            EventHelper eventHlp = new EventHelper(eveName, handler);

            //注意：由于contorl.Tag有特殊用途，在项目中请勿进行其他外部引用
            lists[index].Tag = eventHlp;
        }

        /// <summary>
        /// 设置指定的搜索框事件
        /// </summary>
        /// <param name="name">搜索框名称</param>
        /// <param name="handler">处理事件</param>
        /// <param name="eveName">事件名称</param>
        public void SetListEvent(string name, Delegate handler, string eveName)
        {
            // Does nothing when no list control has that name.
            ListControl listControl = GetListControlByName(name);
            if (listControl != null)
            {
                EventHelper eventHlp = new EventHelper(eveName, handler);
                //注意：由于contorl.Tag有特殊用途，在项目中请勿进行其他外部引用
                listControl.Tag = eventHlp;
            }
        }

        /// <summary>
        /// 设置指定菜单项的子菜单事件
        /// </summary>
        /// <param name="index">菜单容器索引</param>
        /// <param name="menuName">菜单项名称</param>
        /// <param name="handler">处理事件</param>
        /// <param name="eveName">事件名称</param>
        /// <param name="eveArgs">堆栈式参数（多参时请使用“,”分割）</param>
        public void SetContainerEventSub(int index, string menuName, Delegate handler, string eveName, string eveArgs)
        {
            if (index < 0 || index > containers.Count - 1)
                return;

            // Passing true makes the search descend into drop-down children, so a nested submenu
            // item can match; only the first match is used.
            ToolStripItem[] mainItems = containers[index].Items.Find(menuName, true);
            if (mainItems != null && mainItems.Length > 0)
            {
                // Items.Find matches on the item's Name, not its Text.
                ToolStripItem tsmi = mainItems[0];
                Type mType = tsmi.GetType();
                if (mType != null)
                {
                    //注意：由于contorl.Tag有特殊用途，在项目中请勿进行其他外部引用
                    tsmi.Tag = new object[] { eveArgs };//获取事件所需参数

                    // Looks up a public event by exact name on the item's runtime type, for
                    // example "Click"; the Tag above is already set even when no such event
                    // exists.
                    EventInfo e = mType.GetEvent(eveName);//获取事件
                    // AddEventHandler adds rather than replaces, so repeated calls subscribe the
                    // handler again; a delegate of the wrong type makes it throw.
                    if (e != null)
                        e.AddEventHandler(tsmi, handler);//附加事件
                }
            }
        }

        /// <summary>
        /// 设置指定同级别菜单项的事件
        /// </summary>
        /// <param name="index">菜单容器索引</param>
        /// <param name="menuName">菜单项名称</param>
        /// <param name="handler">处理事件</param>
        /// <param name="eveName">事件名称</param>
        /// <param name="eveArgs">堆栈式参数（多参时请使用“,”分割）</param>
        public void SetContainerEvent(int index, string menuName, Delegate handler, string eveName, string eveArgs)
        {
            if (index < 0 || index > containers.Count - 1)
                return;

            // Passing false limits the search to the container's top-level items, so items inside
            // drop-downs are not found.
            ToolStripItem[] mainItems = containers[index].Items.Find(menuName, false);
            if (mainItems != null && mainItems.Length > 0)
            {
                ToolStripItem tsmi = mainItems[0];
                Type mType = tsmi.GetType();
                if (mType != null)
                {
                    //注意：由于contorl.Tag有特殊用途，在项目中请勿进行其他外部引用
                    tsmi.Tag = new object[] { eveArgs };//获取事件所需参数

                    EventInfo e = mType.GetEvent(eveName);//获取事件
                    if (e != null)
                        e.AddEventHandler(tsmi, handler);//附加事件
                }
            }
        }


        /// <summary>
        /// 设置指定菜单项的子菜单事件
        /// </summary>
        /// <param name="mainName">菜单容器名称</param>
        /// <param name="menuName">菜单项名称</param>
        /// <param name="handler">处理事件</param>
        /// <param name="eveName">事件名称</param>
        /// <param name="eveArgs">堆栈式参数（多参时请使用“,”分割）</param>
        public void SetContainerEventSub(string mainName, string menuName, Delegate handler, string eveName, string eveArgs)
        {
            // Resolves the container by name first; an unknown name leaves everything unchanged.
            ToolStrip ts = GetContainerByName(mainName);
            if (ts != null)
            {
                ToolStripItem[] mainItems = ts.Items.Find(menuName, true);
                if (mainItems != null && mainItems.Length > 0)
                {
                    ToolStripItem tsmi = mainItems[0];
                    Type mType = tsmi.GetType();
                    if (mType != null)
                    {
                        //注意：由于contorl.Tag有特殊用途，在项目中请勿进行其他外部引用
                        tsmi.Tag = new object[] { eveArgs };//获取事件所需参数
                        // By this point Tag is already overwritten, even when the event is not
                        // found.
                        EventInfo e = mType.GetEvent(eveName);//获取事件
                        if (e != null)
                            e.AddEventHandler(tsmi, handler);//附加事件
                    }
                }
            }
        }

        /// <summary>
        /// 设置指定同级别菜单项的事件
        /// </summary>
        /// <param name="mainName">菜单容器名称</param>
        /// <param name="menuName">菜单项名称</param>
        /// <param name="handler">处理事件</param>
        /// <param name="eveName">事件名称</param>
        /// <param name="eveArgs">堆栈式参数（多参时请使用“,”分割）</param>
        public void SetContainerEvent(string mainName, string menuName, Delegate handler, string eveName, string eveArgs)
        {
            // Works like the index overload that searches direct items only, except that the
            // container is picked by name.
            ToolStrip ts = GetContainerByName(mainName);
            if (ts != null)
            {
                ToolStripItem[] mainItems = ts.Items.Find(menuName, false);
                if (mainItems != null && mainItems.Length > 0)
                {
                    ToolStripItem tsmi = mainItems[0];
                    Type mType = tsmi.GetType();
                    if (mType != null)
                    {
                        //注意：由于contorl.Tag有特殊用途，在项目中请勿进行其他外部引用
                        tsmi.Tag = new object[] { eveArgs };//获取事件所需参数
                        EventInfo e = mType.GetEvent(eveName);//获取事件
                        if (e != null)
                            e.AddEventHandler(tsmi, handler);//附加事件
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Starts with empty lists, so lookups and Set calls work before any control is added.
        /// </summary>
        public UserinterfaceInfo(string pluginKey)
        {
            this.pluginKey = pluginKey;
            containers = new List<ToolStrip>();
            lists = new List<ListControl>();
        }

        #region IPlugin 成员

        private string pluginKey;

        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }

        #endregion

        #region IDisposable 成员

        /// <summary>
        /// Clear drops the references without disposing the controls, and a full collection is then
        /// forced.
        /// </summary>
        public void Dispose()
        {
            if (containers != null) containers.Clear();
            if (lists != null) lists.Clear();
            GC.Collect();
        }

        #endregion
    }
}
