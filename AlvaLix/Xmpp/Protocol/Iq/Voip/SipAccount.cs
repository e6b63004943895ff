/*
 * SIP account item that holds the server and a backup server, port, login name, password and
 * extension as attributes. The available outside lines are its OutLine child elements.
 */
using System;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class SipAccount : Element
    {
        public SipAccount()
        {
            TagName = "item";
        }

        /// <summary>
        /// sip 服务器
        /// </summary>
        public String Server
        {
            get { return GetAttribute("server"); }
            set { SetAttribute("server", value); }
        }

        /// <summary>
        /// 备用服务器
        /// </summary>
        public String  Server1
        {
            // The backup server is kept in its own attribute, server1, separate from server.
            get { return GetAttribute("server1"); }
            set { SetAttribute("server1", value); }
        }

        /// <summary>
        /// 服务器端口
        /// </summary>
        public int Port
        {
            // Parsed as an int from the port attribute on each read.
            get { return GetAttributeInt("port"); }
            set { SetAttribute("port", value); }
        }

        /// <summary>
        /// 登录帐号
        /// </summary>
        public String UserName  
        {
            get { return GetAttribute("userName"); }
            set { SetAttribute("userName", value); }
        }

        /// <summary>
        /// 登录密码
        /// </summary>
        public String  Password 
        {
            get { return GetAttribute("password"); }
            set { SetAttribute("password", value); }
        }

        /// <summary>
        /// 分机号码
        /// </summary>
        public String Ext
        {
            get { return GetAttribute("ext");}
            set { SetAttribute("ext", value); }
        }

        /// <summary>
        /// 可用的外线
        /// </summary>
        public List<OutLine> AvailableOutLines
        {
            // The list is gathered from the OutLine children on every read; no setter exists, so
            // outside lines are added as child elements.
            get { return SelectElements<OutLine>(); }
        }
    }
}
