/*
 * Wraps a message-box plugin. It holds a MessageInfo with a logo and a message list, plus a
 * message form. Build fills that form from the info and places it at the bottom-right of the
 * primary screen. The form is either supplied by the caller or created here, and Dispose releases
 * both the form and the info.
 */
using System;
using SyviZo.Interface;
using System.Windows.Forms;
using System.Drawing;
using SyviZo.Engine;

namespace PluginImplUtil
{
    public class MessageClass : IMessage
    {
        #region Static Member @插件消息特殊参数

        /// <summary>
        /// Static and settable, so a change applies to every instance in the process.
        /// </summary>
        private static String pluginPrefix = "MessagePlugin_";

        /// <summary>
        /// 插件名称前缀
        /// </summary>
        public static string PluginPrefix
        {
            get { return pluginPrefix; }
            set { pluginPrefix = value; }
        }

        private static string pluginSuffix_MsgObject = "_MsgObject";

        /// <summary>
        /// 插件名称附件－MessageInfo
        /// </summary>
        public static string PluginSuffix_MsgObject
        {
            get { return pluginSuffix_MsgObject; }
            set { pluginSuffix_MsgObject = value; }
        }

        #endregion

        #region IPlugin 成员

        private String pluginName;

        public String PluginName
        {
            get { return pluginName; }
            set { pluginName = value; }
        }

        private String typeFullName;

        public String TypeFullName
        {
            get { return typeFullName; }
            set { typeFullName = value; }
        }

        #endregion

        #region IMessage 成员

        public void Build()
        {
            BuildMessage();
        }


        private IMessage messageBox;

        /// <summary>
        /// Returns null when the held IMessage is not a MessageForm, and Build then fails.
        /// </summary>
        public MessageForm MessageBox
        {
            get { return (messageBox as MessageForm); }
        }

        private void BuildMessage()
        {
            // Any failure, a null form included, is rethrown as a MessageException built from
            // mi.PluginName and this type's full name.
            try
            {
                MessageBox.Logo = mi.Logo;
                // The second argument is true only when the config value "_IsWeb" is exactly "1".
                MessageBox.LoadMessages(mi.Messages, Common.GetConfigValue("_IsWeb") == "1");
                Rectangle workingRectangle = Screen.PrimaryScreen.WorkingArea;
                // Example: a 1920x1040 working area and a 300x200 form give the location (1620,
                // 840).
                MessageBox.Location = new Point(workingRectangle.Width - MessageBox.Width, workingRectangle.Height - MessageBox.Height);
            }
            catch (Exception ex)
            {
                throw new MessageException(mi.PluginName + "实例化时出错：" + ex.Message, this.GetType().FullName);
            }
        }

        private MessageInfo mi;

        public MessageInfo MessageInfo
        {
            get { return mi; }
            set { mi = value; }
        }

        /// <summary>
        /// 创建消息盒类
        /// </summary>
        /// <param name="typeFullName">完整类名（含命名空间）</param>
        /// <param name="mi">消息盒信息类</param>
        public MessageClass(string pluginKey, string typeFullName, MessageInfo mi, IMessage mBox)
        {
            this.pluginKey = pluginKey;
            this.typeFullName = typeFullName;
            this.mi = mi;

            // When no form is supplied, a new MessageForm is created with fixed arguments.
            messageBox = mBox ?? new MessageForm(false, 10);
            messageBox.PluginName = pluginName;
        }

        /// <summary>
        /// Reads and writes the name stored on the MessageInfo, not the pluginName field.
        /// </summary>
        public String MessageName
        {
            get { return mi.PluginName; }
            set { mi.PluginName = value; }
        }

        #endregion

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
        /// After both parts are released, GC.Collect forces a full collection.
        /// </summary>
        public void Dispose()
        {
            if (messageBox != null) messageBox.Dispose();
            if (mi != null) mi.Dispose();
            GC.Collect();
        }

        #endregion
    }
}
