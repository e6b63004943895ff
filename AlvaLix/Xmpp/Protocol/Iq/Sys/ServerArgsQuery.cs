/*
 * Server configuration query payload that holds one data form under the server arguments
 * namespace.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.x.data;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    /// <summary>
    /// 服务器系统配置信息请求． IQ的内容区
    /// </summary>
    public class ServerArgsQuery : Element
    {
        public ServerArgsQuery() : base()
        {
            this.TagName = "query";
            this.Namespace = Uri.X_SERVER_ARGS;
        }

        /// <summary>
        /// form节点
        /// </summary>
        public Data Data
        {
            get { return this.SelectSingleElement<Data>(); }
            set 
            {
                // Clears every child before adding, so the new form becomes the only child and any
                // other children are dropped.
                RemoveAllChildNodes();
                AddChild(value);
            }
        }
    }
}
