/*
 * SMS template query payload whose children are template types and templates, exposed as two
 * separate lists.
 */
using System;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Sms
{
    public class SmsTemplateQuery :Element 
    {

        public SmsTemplateQuery()
        {
            TagName = "query";
            Namespace = Uri.X_IQ_SMS_TEMPLATE;
        }

         /// <summary>
        /// 短信模版类型
        /// </summary>
        public List<SmsTemplateTypeS> Types
        {
            // Both lists are selected by element class, so types and templates may appear in any
            // order among the children.
            get { return SelectElements<SmsTemplateTypeS>(); }
        }

        /// <summary>
        /// 短信模版
        /// </summary>
        public List<SmsTemplateS> Templates
        {
            get { return SelectElements<SmsTemplateS>(); }
        }
    }
}
