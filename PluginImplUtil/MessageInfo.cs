/*
 * Serializable data for a message reminder: a logo, the list of messages, the plugin name and key,
 * and a source string. Dispose empties the message list without disposing its entries, then forces
 * a garbage collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using SyviZo.Interface;

namespace PluginImplUtil
{
    /// <summary>
    /// 消息提醒信息
    /// </summary>
    [Serializable]
    public class MessageInfo : IMessageInfo
    {
        #region IMessageInfo 成员

        private Image logo;

        public Image Logo
        {
            get { return logo; }
            set { logo = value; }
        }

        private List<IMessageModel> messages;

        public List<IMessageModel> Messages
        {
            get { return messages; }
            set { messages = value; }
        }

        private String pluginName;

        public String PluginName
        {
            get { return pluginName; }
            set { pluginName = value; }
        }

        private String from;

        public String From
        {
            get { return from; }
            set { from = value; }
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

        public void Dispose()
        {
            // Clear only drops the references; the list object itself stays usable, and the Logo
            // image is left untouched.
            if (messages != null) messages.Clear();
            GC.Collect();
        }

        #endregion
    }
}
