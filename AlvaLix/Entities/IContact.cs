using System;
using agsXMPP.protocol.Base;
using AlvaLix.Enums;

namespace AlvaLix.Entities
{
    /// <summary>
    /// Personal contact details shared by every kind of contact.
    /// </summary>
    public interface IContact : IContactObject
    {
        /// <summary>
        /// 手机
        /// </summary>
        string Mobile { get; set; }

        /// <summary>
        /// Read-only check on whether Mobile holds a value.
        /// </summary>
        bool HaveMobile { get; }

        /// <summary>
        /// 生日
        /// </summary>
        DateTime? Birthday { get; set; }

        /// <summary>
        /// Nullable, so null means the value is not known.
        /// </summary>
        Sex? Sex { get; set; }

        /// <summary>
        /// 籍贯
        /// </summary>
        string Birthplace { get; set; }


        /// <summary>
        /// Copies fields from the server contact element.
        /// </summary>
        void CopyFrom(ContactS obj);

        /// <summary>
        /// 职位名称
        /// </summary>
        string Position { get; set; }

        /// <summary>
        /// 部门名称
        /// </summary>
        string DepartmentName { get; set; }

        /// <summary>
        /// 公司简称
        /// </summary>
        string CompanyShortName { get; set; }

        /// <summary>
        /// 公司名称
        /// </summary>
        string CompanyName { get; set; }

        /// <summary>
        /// 公司网站
        /// </summary>
        string CompanyWebSite { get; set; }

        /// <summary>
        /// 公司地址
        /// </summary>
        string CompanyAddress { get; set; }

    }
}
