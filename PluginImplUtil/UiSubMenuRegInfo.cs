/*
 * Serializable description of one submenu item to register in the host UI. It holds the name of
 * the menu container the item goes into, its type, name, caption, position and image, a list of
 * string parameters, and the event it is tied to. All values come from the constructor and can be
 * changed later through the properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 用户界面菜单注册器
    /// </summary>
    [Serializable]
    public class UiSubMenuRegInfo
    {
        /// <summary>
        /// 菜单容器名称
        /// </summary>
        private string toolStripItem;

        public string ToolStripItem
        {
            get { return toolStripItem; }
            set { toolStripItem = value; }
        }

        /// <summary>
        /// 菜单类型
        /// </summary>
        private string type;

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// 菜单项名称
        /// </summary>
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 菜单项说明
        /// </summary>
        private string text;

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// 菜单添加顺序
        /// </summary>
        private int index = -1;

        /// <summary>
        /// Defaults to -1, but the constructor always overwrites it with the value passed in.
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// 菜单图片
        /// </summary>
        private Image image;

        public Image Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// Serializing this object requires the list, the image and the event info to be
        /// serializable as well.
        /// </summary>
        private List<string> datas;

        /// <summary>
        /// 参数
        /// </summary>
        public List<string> Datas
        {
            get { return datas; }
            set { datas = value; }
        }

        /// <summary>
        /// 事件关联信息
        /// </summary>
        private UiEventRegInfo eventInfo;

        public UiEventRegInfo EventInfo
        {
            get { return eventInfo; }
            set { eventInfo = value; }
        }

        /// <summary>
        /// The image is optional and defaults to null; datas and eventInfo are stored as passed,
        /// null included.
        /// </summary>
        public UiSubMenuRegInfo(string toolStripItem, string type, string name, string text, int index,
            List<string> datas, UiEventRegInfo eventInfo, Image image = null)
        {
            this.toolStripItem = toolStripItem;
            this.type = type;
            this.name = name;
            this.text = text;
            this.index = index;
            this.image = image;
            this.eventInfo = eventInfo;
            this.datas = datas;
        }

        /// <summary>
        /// Example: container "menuStrip1", name "mnuOpen" and text "Open" give
        /// "menuStrip1.mnuOpen:Open".
        /// </summary>
        public override string ToString()
        {
            return (ToolStripItem + "." + Name + ":" + Text);
        }
    }
}
