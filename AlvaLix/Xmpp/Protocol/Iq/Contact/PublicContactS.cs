/*
 * Public contact member element. Its company id and restriction level are read from attributes,
 * and the groups it belongs to come from child elements. GroupList returns the concrete group
 * children, and Groups exposes the same elements typed to the group base class.
 */
using System;
using System.Collections.Generic;
using agsXMPP.Xml.Dom;
using agsXMPP.protocol.iq.roster;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    /// <summary>
    /// 公共通讯录　成员
    /// </summary>
    public class PublicContactS : ContactBaseS,IRestrict
    {
        public PublicContactS() : base()
        {
            // Uses the same namespace that PublicContactQuery sets.
            this.Namespace = Uri.X_IQ_PUBLIC_CONTACT;
        }

        /// <summary>
        /// 订阅公司
        /// </summary>
        public long CompanyId
        {
            get { return this.GetAttributeLong("companyId"); }
            set { this.SetAttribute("companyId", value); }
        }

        #region IRestrict 成员

        public Restriction Restriction
        {
            get
            {
                // A missing restriction attribute defaults to Read.
                return GetAttributeEnum<Restriction>("restriction", Restriction.Read);
            }
            set
            {
                SetAttribute<Restriction>("restriction", value);
            }
        }

        #endregion

        /// <summary>
        /// 群组（只读)
        /// </summary>
        public List<PublicContactGroupS> GroupList
        {
            // Read-only: it gathers the group children found under this contact on each access.
            get { return this.SelectElements<PublicContactGroupS>(); }
        }

        /// <summary>
        /// 订阅的群列表，是对GroupList的一种封装。
        /// </summary>        
        public IEnumerable<PublicContactGroupBaseS> Groups
        {
            get 
            { 
                // ConvertAll builds a new list with each group upcast to PublicContactGroupBaseS.
                // The elements in it are the same group objects.
                return GroupList.ConvertAll<PublicContactGroupBaseS>(delegate(PublicContactGroupS obj)
                {
                    return obj;
                });
            }
        }
    }
   
}
