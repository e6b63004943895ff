/*
 * Two SMS template elements. Type nodes carry an id and a name. Template nodes carry an id, title,
 * content, a numeric type, a creation date and a creator. A template refers to its type through
 * the numeric type attribute.
 */
using System;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Sms
{
    /// <summary>
    /// 短信模版类型
    /// </summary>
    public class SmsTemplateTypeS : Element
    {
        public SmsTemplateTypeS()
        {
            TagName = "type";
        }

        /// <summary>
        /// 编号
        /// </summary>
        public long Id
        {
            get { return GetAttributeLong("id"); }
            set { SetAttribute("id", value); }
        }

        /// <summary>
        /// 名称    
        /// </summary>
        public String Name
        {
            get { return GetAttribute("name"); }
            set { SetAttribute("name", value); }
        }
    }

    /// <summary>
    /// 短信模版
    /// </summary>
    public class SmsTemplateS : Element
    {
        public SmsTemplateS()
        {
            // The template tag keeps these nodes apart from the type nodes in the same query.
            TagName = "template";
        }

        /// <summary>
        /// 编号
        /// </summary>
        public long Id
        {
            get { return GetAttributeLong("id"); }
            set { SetAttribute("id", value); }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public String Title
        {
            get { return GetAttribute("title"); }
            set { SetAttribute("title", value); }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public String Content
        {
            get { return GetAttribute("content"); }
            set { SetAttribute("content", value); }
        }

        /// <summary>
        /// 类型编号
        /// </summary>
        public long Type
        {
            // Holds a type number: a value of 3 refers to the SmsTemplateTypeS whose Id is 3.
            get { return GetAttributeLong("type"); }
            set { SetAttribute("type", value); }
        }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? Createdate
        {
            // Nullable, so a missing createdate reads as null, unlike the announcement date, which
            // falls back to a default value.
            get { return this.GetAttributeDateTime("createdate"); }
            set { this.SetAttribute("createdate", value); }
        }

        /// <summary>
        /// 创建人
        /// </summary>
        public String Created
        {
            get { return this.GetAttribute("created"); }
            set { this.SetAttribute("created", value); }
        }
    }
}
