/*
 * Call log IQ and its query payload. The payload holds one data form under the VoIP user
 * namespace.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.x.data;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.Base;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class CallLogQuery:Element
    {
        public CallLogQuery()
        {
            TagName = "query";
            Namespace = Uri.X_VOIP_USER;
        }

        /// <summary>
        /// 批量数据
        /// </summary>
        public Data Data
        {
            get { return this.SelectSingleElement<Data>(); }
            set 
            {
                // Setting Data removes all existing children before adding the new form.
                RemoveAllChildNodes();
                AddChild(value);
            }
        }
    }

    public class CallLogIq:IqBase<CallLogQuery>
    {
        public CallLogIq() : base() { }
    }
}
