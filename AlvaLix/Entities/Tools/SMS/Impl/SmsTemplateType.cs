/*
 * SMS template type with an Id, a name and its own template list, plus a static dictionary of
 * types keyed by Id. The constructors set only Id and Name and do not put the instance into All,
 * so callers fill All and Templates themselves.
 */
using System.Collections.Generic;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Xmpp.Protocol.Iq.Sms;

namespace AlvaLix.Entities.Tools.SMS.Impl
{
    public class SmsTemplateType : ISmsTemplateType
    {
        /// <summary>
        /// Static, so a single dictionary is shared by every instance and every caller in the
        /// process.
        /// </summary>
        private static Dictionary<long, ISmsTemplateType> all = new Dictionary<long, ISmsTemplateType>();
        public static Dictionary<long, ISmsTemplateType> All { get { return SmsTemplateType.all; } }

        public SmsTemplateType(long id,string name)
        {
            this.Id = id;
            this.Name = name;
        }

        /// <summary>
        /// Copies Id and Name from the protocol object by chaining to the main constructor.
        /// </summary>
        public SmsTemplateType(SmsTemplateTypeS type):this(type.Id,type.Name)
        {
            
        }

        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Created per instance and exposed without a setter, so callers add to this list rather
        /// than replace it.
        /// </summary>
        private List<ISmsTemplate> templates = new List<ISmsTemplate>();

        public List<ISmsTemplate> Templates
        {
            get { return templates; }
        }
    }
}
