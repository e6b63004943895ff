/*
 * Department element in which each property maps to one attribute of a department node. The
 * attributes cover id, parent id, name, code, area code, fax, remark, order number, subscription
 * and outside-line access. Parent ids link departments into a tree. AllowAccess counts as
 * permitted when its attribute is absent.
 */
using System;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.Base;
using agsXMPP.protocol.iq.roster;

namespace AlvaLix.Xmpp.Protocol.Iq.Structure
{
    public class DepartmentS : Element
    {
        public DepartmentS()
        {
            TagName = "department";

        }

        /// <summary>
        /// Convenience constructor that sets only the name; every other attribute stays absent
        /// until it is assigned.
        /// </summary>
        public DepartmentS(String name):this()
        {
            Name = name;
        }
        /// <summary>
        /// 相对于此部门的订阅状态
        /// </summary>
        public SubscriptionType Subscription
        {
            // The enum is stored by name through ToString and parsed back by name, so renaming an
            // enum value breaks round-tripping.
            get { return (SubscriptionType)GetAttributeEnum("subscription", typeof(SubscriptionType)); }
            set { SetAttribute("subscription", value.ToString()); }
        }

        /// <summary>
        /// 部门排序序号
        /// </summary>
        public int SeqNo
        {
            get { return GetAttributeInt("seqNo"); }
            set { SetAttribute("seqNo", value); }
        }

        /// <summary>
        /// 区号
        /// </summary>
        public String AreaCode
        {
            get { return GetAttribute("areaCode"); }
            set { SetAttribute("areaCode", value); }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public String Remark
        {
            get { return this.GetAttribute("remark"); }
            set { this.SetAttribute("remark", value); }
        }

        /// <summary>
        /// 传真号
        /// </summary>
        public String Fax
        {
            get { return GetAttribute("fax"); }
            set { SetAttribute("fax",value); }
        }

        /// <summary>
        /// 部门编码
        /// </summary>
        public String Coding
        {
            get { return GetAttribute("coding"); }
            set { SetAttribute("coding", value); }
        }

        /// <summary>
        ///部门ID
        /// </summary>
        public long Id
        {
            // This is the value that child departments hold in ParentId.
            get { return this.GetAttributeLong("id");}
            set { this.SetAttribute("id", value); }
        }
        /// <summary>
        /// 外线拨打等户是否允许
        /// </summary>
        public Boolean AllowAccess 
        {
            get
            {
                // An absent allowAccess means allowed: null returns true, and otherwise the stored
                // value is used.
                Boolean? rtn = GetAttributeBool("allowAccess");
                if (rtn == null) return true;
                return rtn.Value;
            }
            set { this.SetAttribute("allowAccess", value); }
        }

        /// <summary>
        ///部门名称
        /// </summary>
        public string Name
        {
            get { return this.GetAttribute("name"); }
            set { this.SetAttribute("name", value); }
        }

        /// <summary>
        ///上级部门Id
        /// </summary>
        public long ParentId
        {
            get
            {
                return GetAttributeLong("parentId");
            }
            set { SetAttribute("parentId", value); }
        }
    }
}
