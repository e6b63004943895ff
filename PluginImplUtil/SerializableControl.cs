/*
 * Makes single ToolStrip items serializable by wrapping them. GetObjectData writes the wrapped
 * item's Name, Size, Text, Visible and Tag under fixed keys. The (SerializationInfo,
 * StreamingContext) constructor, which the formatter calls because the class implements
 * ISerializable, builds a fresh item and reads the same keys back. Nothing else on the item is
 * carried over, such as images, child items or attached handlers. Tag travels as a plain object,
 * so it must be null or of a serializable type. The menu-strip wrapper is marked obsolete as an
 * error, so code that uses it does not compile.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace PluginImplUtil
{
    /// <summary>
    /// Wrapper for a split button; the wrapped control is held in splitButton and can be swapped
    /// through SplitButton.
    /// </summary>
    [Serializable]
    public class SerializableToolStripSplitButton : ISerializable
    {
        private ToolStripSplitButton splitButton;

        /// <summary>
        /// 标签式菜单实例
        /// </summary>
        public ToolStripSplitButton SplitButton
        {
            get { return splitButton; }
            set { splitButton = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="button">按钮实例</param>
        public SerializableToolStripSplitButton(ToolStripSplitButton button)
        {
            // Stores the given item as is; a null item is accepted here and only fails later, in
            // GetObjectData.
            splitButton = button;
        }

        /// <summary> 
        /// 构造函数
        /// </summary>
        /// <param name="info">可被序列化的信息</param>
        /// <param name="context">流环境</param>
        public SerializableToolStripSplitButton(SerializationInfo info, StreamingContext context)
        {
            // The keys read here must match those written in GetObjectData; a missing key makes
            // SerializationInfo throw.
            if (info == null)
                throw new System.ArgumentNullException("info");

            // Always builds a new control rather than the one that was serialized, so object
            // identity is lost across a round trip.
            SplitButton = new ToolStripSplitButton();
            SplitButton.Name = info.GetString("Name");
            SplitButton.Size = (Size)info.GetValue("Size", typeof(Size));
            SplitButton.Text = info.GetString("Text");
            SplitButton.Visible = info.GetBoolean("Visible");
            SplitButton.Tag = info.GetValue("Tag", typeof(object));
        }

        #region ISerializable Members

        /// <summary>
        /// 怎么使用序列化的价值，就全凭设计者固执的意志了。
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializing a wrapper that holds no control fails at once instead of writing empty
            // values.
            if (SplitButton == null)
                throw new System.ArgumentNullException("SplitButton");

            info.AddValue("Name", SplitButton.Name);
            // Size is a struct and is written boxed, so the constructor reads it back with
            // GetValue and a cast.
            info.AddValue("Size", SplitButton.Size);
            info.AddValue("Text", SplitButton.Text);
            info.AddValue("Visible", SplitButton.Visible);
            info.AddValue("Tag", SplitButton.Tag);
        }

        #endregion
    }

    /// <summary>
    /// Same scheme as the split button, applied to a drop-down button.
    /// </summary>
    [Serializable]
    public class SerializableToolStripDropDownButton : ISerializable
    {
        private ToolStripDropDownButton button;

        /// <summary>
        /// 下拉式按钮实例
        /// </summary>
        public ToolStripDropDownButton Button
        {
            get { return button; }
            set { button = value; }
        }

        public SerializableToolStripDropDownButton(ToolStripDropDownButton button)
        {
            this.button = button;
        }

        /// <summary>
        /// Rebuilds a new drop-down button from the five keys that GetObjectData writes.
        /// </summary>
        public SerializableToolStripDropDownButton(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info");

            Button = new ToolStripDropDownButton();
            Button.Name = info.GetString("Name");
            Button.Size = (Size)info.GetValue("Size", typeof(Size));
            Button.Text = info.GetString("Text");
            Button.Visible = info.GetBoolean("Visible");
            Button.Tag = info.GetValue("Tag", typeof(object));
        }

        #region ISerializable Members

        /// <summary>
        /// 怎么使用序列化的价值，就全凭设计者固执的意志了。
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (Button == null)
                throw new System.ArgumentNullException("Button");

            info.AddValue("Name", Button.Name);
            info.AddValue("Size", Button.Size);
            info.AddValue("Text", Button.Text);
            info.AddValue("Visible", Button.Visible);
            info.AddValue("Tag", Button.Tag);
        }

        #endregion
    }

    /// <summary>
    /// 实现<see cref="ToolStripMenuItem"/>类型the serializable  和就初级序列化。
    /// </summary>
    [Serializable]
    public class SerializableToolStripMenuItem : ISerializable
    {

        /// <summary>
        /// Same scheme for a single menu item; its DropDownItems are not written, so a restored
        /// item has no sub-items.
        /// </summary>
        private ToolStripMenuItem menuItem;

        /// <summary>
        /// 要进行序列化跳变的标签式菜单项。
        /// </summary>
        public ToolStripMenuItem MenuItem
        {
            get { return menuItem; }

            set { menuItem = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="menu">标签式菜单项实例</param>
        public SerializableToolStripMenuItem(ToolStripMenuItem menu)
        {
            // Stores the given item as is; null is only rejected when serializing.
            menuItem = menu;
        }

        /// <summary> 
        /// 构造函数
        /// </summary>
        /// <param name="info">可被序列化的信息</param>
        /// <param name="context">流环境</param>
        public SerializableToolStripMenuItem(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info");

            MenuItem = new ToolStripMenuItem();
            MenuItem.Name = info.GetString("Name");
            MenuItem.Size = (Size)info.GetValue("Size", typeof(Size));
            MenuItem.Text = info.GetString("Text");
            MenuItem.Visible = info.GetBoolean("Visible");
            MenuItem.Tag = info.GetValue("Tag", typeof(object));
        }

        #region ISerializable Members

        /// <summary>
        /// 怎么使用序列化的价值，就全凭设计者固执的意志了。
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (MenuItem == null)
                throw new System.ArgumentNullException("MenuItem");

            info.AddValue("Name", MenuItem.Name);
            info.AddValue("Size", MenuItem.Size);
            info.AddValue("Text", MenuItem.Text);
            info.AddValue("Visible", MenuItem.Visible);
            info.AddValue("Tag", MenuItem.Tag);
        }

        #endregion
    }

    /// <summary>
    /// 这个不行
    /// </summary>
    [Serializable]
    [Obsolete("由于MenuStrip的Items不可确定性，故不可使用此类！", true)]
    public class SerializableMenuStrip : ISerializable
    {

        /// <summary>
        /// For a whole MenuStrip this wrapper also writes Location and TabIndex, but never the
        /// Items collection.
        /// </summary>
        private MenuStrip menu;

        public MenuStrip Menu
        {
            get { return menu; }

            set { menu = value; }
        }

        public SerializableMenuStrip(MenuStrip menu)
        {
            this.menu = menu;
        }

        public SerializableMenuStrip(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info");

            Menu = new MenuStrip();
            Menu.Name = info.GetString("Name");
            // Only this wrapper reads Location and TabIndex, matching the extra keys it writes.
            Menu.Location = (Point)info.GetValue("Location", typeof(Point));
            Menu.Size = (Size)info.GetValue("Size", typeof(Size));
            Menu.TabIndex = info.GetInt32("TabIndex");
            Menu.Text = info.GetString("Text");
            Menu.Visible = info.GetBoolean("Visible");
            Menu.Tag = info.GetValue("Tag", typeof(object));
        }

        #region ISerializable Members

        /// <summary>
        /// 怎么使用序列化的价值，就全凭设计者固执的意志了。
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (Menu == null)
                throw new System.ArgumentNullException("Menu");

            info.AddValue("Name", Menu.Name);
            info.AddValue("Location", Menu.Location);
            info.AddValue("Size", Menu.Size);
            info.AddValue("TabIndex", Menu.TabIndex);
            info.AddValue("Text", Menu.Text);
            info.AddValue("Visible", Menu.Visible);
            info.AddValue("Tag", Menu.Tag);
        }

        #endregion

        /// <summary>
        /// Each of the four serialization callbacks shows a message box at its own stage: before
        /// and after writing, and before and after reading.
        /// </summary>
        [OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            MessageBox.Show("OnSerializing...Menu");
        }

        [OnSerialized]
        internal void OnSerialized(StreamingContext context)
        {
            MessageBox.Show("OnSerialized...Menu");
        }

        [OnDeserializing]
        internal void OnDeserializing(StreamingContext context)
        {
            MessageBox.Show("OnDeserializing...Menu");
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            MessageBox.Show("OnDeserialized...Menu");
        }
    }
}
