/*
 * Item element that records which server a mobile number is remembered on and whether that memory
 * is local or held on the server.
 */
using System;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Voip
{
    public class MobileMemory : Element
    {

        public MobileMemory()
        {
            TagName = "item";
        }

        /// <summary>
        /// 记忆服务器(IP)   真实记忆还需要根据手机号进行识别
        /// </summary>
        public String Server 
        {
            get { return GetAttribute("server"); }
            set { SetAttribute("server", value); }
        }

        /// <summary>
        ///记忆的手机号
        /// </summary>
        public String Mobile  
        {
            get { return GetAttribute("mobile"); }
            set { SetAttribute("mobile", value); }
        }

        /// <summary>
        /// 本地记忆：true;    服务器记忆:false
        /// </summary>
        public bool Local
        {
            // Requires the local attribute, because .Value throws when it is absent. True means
            // local memory and false means server memory.
            get { return GetAttributeBool("local").Value; }
            set { SetAttribute("local", value); }
        }
    }
}
