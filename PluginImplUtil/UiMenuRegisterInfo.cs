/*
 * Serializable description of one menu item a plugin registers. It holds the plugin key and path,
 * the tool strip type and identifier, and the item's name, text, position and image. It also holds
 * data strings, an optional event hookup as a UiEventRegInfo, and a list of child entries. The
 * single constructor fills every field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 菜单项注册信息
    /// </summary>
    [Serializable]
    public class UiMenuRegisterInfo : IRegisterInfo
    {
        private string pluginKey;

        public string PluginKey
        {
            get { return pluginKey; }
            set { pluginKey = value; }
        }
        private string pluginPath;

        public string PluginPath
        {
            get { return pluginPath; }
            set { pluginPath = value; }
        }
        private string toolStripType;
        /// <summary>
        /// 菜单控件名称
        /// <para>例子：ToolStripMenuItem</para>
        /// </summary>
        public string ToolStripType
        {
            get { return toolStripType; }
            set { toolStripType = value; }
        }
        /// <summary>
        /// Stores the tool strip identifier as a string, next to its type name in ToolStripType.
        /// </summary>
        private string toolStrip;

        public string ToolStrip
        {
            get { return toolStrip; }
            set { toolStrip = value; }
        }
        private string toolStripName;
        /// <summary>
        /// 菜单名称in.Name
        /// </summary>
        public string ToolStripName
        {
            get { return toolStripName; }
            set { toolStripName = value; }
        }
        private string toolStripText;
        /// <summary>
        /// 菜单文本in.Text
        /// </summary>
        public string ToolStripText
        {
            get { return toolStripText; }
            set { toolStripText = value; }
        }
        /// <summary>
        /// The -1 initializer is overwritten by the constructor, which always takes an explicit
        /// index.
        /// </summary>
        private int toolStripIndex = -1;
        /// <summary>
        /// 菜单项索引号
        /// </summary>
        public int ToolStripIndex
        {
            get { return toolStripIndex; }
            set { toolStripIndex = value; }
        }
        /// <summary>
        /// Stored as a System.Drawing.Image, which supports serialization, so the icon is kept when
        /// the record is serialized.
        /// </summary>
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// UI数据
        /// </summary>
        private List<string> datas;

        public List<string> Datas
        {
            get { return datas; }
            set { datas = value; }
        }
        private UiEventRegInfo eventInfo;
        /// <summary>
        /// 事件信息
        /// </summary>
        public UiEventRegInfo EventInfo
        {
            get { return eventInfo; }
            set { eventInfo = value; }
        }
        /// <summary>
        /// Child entries are kept by reference as a list of UiSubMenuRegInfo; null and empty are
        /// both accepted.
        /// </summary>
        private List<UiSubMenuRegInfo> children;
        /// <summary>
        /// 子菜单项
        /// </summary>
        public List<UiSubMenuRegInfo> Children
        {
            get { return children; }
            set { children = value; }
        }
        /// <summary>
        /// Every field, the lists included, is assigned directly from the arguments with no copying
        /// or validation.
        /// </summary>
        public UiMenuRegisterInfo(string pluginKey, string pluginPath,
            string toolStripType, string toolStrip, string toolStripName, string toolStripText, int toolStripIndex, Image image,
            List<string> datas, UiEventRegInfo eventInfo,
            List<UiSubMenuRegInfo> children)
        {
            this.pluginKey = pluginKey;
            this.pluginPath = pluginPath;

            this.toolStripType = toolStripType;
            this.toolStrip = toolStrip;
            this.toolStripName = toolStripName;
            this.toolStripText = toolStripText;
            this.toolStripIndex = toolStripIndex;
            this.image = image;
            this.datas = datas;
            this.eventInfo = eventInfo;
            this.children = children;
        }
    }
}
