/*
 * System message query payload that wraps one data form.
 */
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.x.data;

namespace AlvaLix.Xmpp.Protocol.Iq.Sys
{
    /// <summary>
    /// 系统消息查询体
    /// </summary>
    public class SystemMsgQuery : Element
    {
        public SystemMsgQuery()
        {
            this.TagName = "query";
            this.Namespace = Uri.X_SYSTEM_MSG;
        }

        /// <summary>
        /// 大数据
        /// </summary>
        public Data Data
        {
            get { return this.SelectSingleElement<Data>(); }
            set 
            {
                // Removes all existing children first, which leaves the new form as the only
                // child.
                RemoveAllChildNodes();
                AddChild(value);
            }
        }
    }
}
