using System;
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Sms;
using AlvaLix.Entities.Tools;

namespace AlvaLix.Entities.Tools.SMS.Impl
{
    /// <summary>
    /// SMS template entity. The static All dictionary is the shared lookup by id.
    /// </summary>
    public class SmsTemplate : ISmsTemplate
    {
        /// <summary>
        /// 短信模板列表
        /// </summary>
        public static Dictionary<long, ISmsTemplate> All
        {
            get { return SmsTemplate.all; }
        }
        /// <summary>
        /// 短信模板对象
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <param name="title">模板标题</param>
        /// <param name="content">模板内容</param>
        /// <param name="createdate">创建时间</param>
        /// <param name="created">创建人</param>
        public SmsTemplate(long id, string title, string content, DateTime? createdate, string created)
        {
            this.Id = id;
            this.Title = title;
            this.Content = content;
            this.Createdate = createdate;
            this.Created = created;
        }
        /// <summary>
        /// 短信模板对象
        /// </summary>
        /// <param name="template">SmsTemplateS</param>
        public SmsTemplate(SmsTemplateS template)
            : this(template.Id, template.Title, template.Content, template.Createdate, template.Created)
        {
            // When the type id is not registered in SmsTemplateType.All, Type stays null.
            if (SmsTemplateType.All.ContainsKey(template.Type))
            {
                ISmsTemplateType type = SmsTemplateType.All[template.Type];
                this.Type = type;
            }
        }


        #region ISmsTemplate 成员
        /// <summary>
        /// 模板ID
        /// </summary>
        public long Id
        {
            get;
            set;
        }
        /// <summary>
        /// 模板标题
        /// </summary>
        
        public string Title
        {
            get;
            set;
        }

        public string Content
        {
            get;
            set;
        }

        public ISmsTemplateType Type
        {
            get;
            set;
        }

        public DateTime? Createdate
        {
            get;
            set;
        }

        public string Created
        {
            get;
            set;
        }

        #endregion

        private static Dictionary<long, ISmsTemplate> all = new Dictionary<long, ISmsTemplate>();
    }
}
