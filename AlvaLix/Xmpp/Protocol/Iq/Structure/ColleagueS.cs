/*
 * Employee element in the structure namespace. It extends the chatter contact type with a user
 * name, department id, photo, order number and position children. It replaces the inherited
 * subscription and ask properties with versions that write the enum name as attribute text and
 * parse it back on read.
 */
using System;
using System.Collections.Generic;
using agsXMPP.protocol.iq.chatter;
using agsXMPP.protocol.iq.roster;
using agsXMPP.Xml.Dom;

namespace AlvaLix.Xmpp.Protocol.Iq.Structure
{
    /// <summary>
    /// 公司　部门　职员
    /// </summary>
    public class ColleagueS : ChatterS 
    {
        public ColleagueS()
        {
            TagName = "employee";
            // These run after the base constructor, so they override its tag and namespace and the
            // node serializes as an employee element.
            Namespace = Uri.X_IQ_STRUCTURE;
        }

        /// <summary>
        /// 相对于此职员的订阅状态
        /// </summary>
        public new SubscriptionType Subscription
        {
            // new hides the base property, so code typed as ChatterS still gets the base version,
            // not this one.
            get { return (SubscriptionType)GetAttributeEnum("subscription", typeof(SubscriptionType)); }
            set { SetAttribute("subscription", value.ToString()); }
        }

        /// <summary>
        /// 相对于此职员的询问状态
        /// </summary>
        public new AskType Ask
        {
            get { return (AskType)GetAttributeEnum("ask", typeof(AskType)); }
            set
            {
                // NONE is stored by removing the attribute, so an unset ask and NONE look the same
                // in the XML.
                if (value == AskType.NONE)
                {
                    RemoveAttribute("ask");
                }
                else
                {
                    SetAttribute("ask", value.ToString());
                }
            }
        }
        /// <summary>
        /// 此员所处的职位
        /// </summary>
        /// <returns></returns>
        public List<PositionId> GetPositionIds()
        {
            // Returns the PositionId children; one employee can hold several positions.
            return SelectElements<PositionId>();
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public String UserName
        {
            get { return this.GetAttribute("userName"); }
            set { this.SetAttribute("userName", value); }
        }
        /// <summary>
        /// 部门ID
        /// </summary>
        public long DepartmentId
        {
            // Id of the employee's department, as held in the departmentId attribute.
            get { return GetAttributeLong("departmentId"); }
            set { SetAttribute("departmentId", value); }
        }

        /// <summary>
        /// 个人头像
        /// </summary>
        public String Photo
        {
            get { return this.GetAttribute("photo"); }
            set { this.SetAttribute("photo", value); }
        }
        /// <summary>
        /// 排序序号
        /// </summary>
        public int SeqNo
        {
            get { return GetAttributeInt("seqNo"); }
            set { SetAttribute("seqNo", value); }
        }
    }
}
