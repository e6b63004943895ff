using System.Collections.Generic;
using AlvaLix.Entities.Impl.Base;
using System.Data.Common;
using AlvaLix.Entities.Proxy;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities;
using AlvaLix.Entities.Security;
using AlvaLix.Enums;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 企业列表对象
    /// </summary>
    public class Company : ContactObject<Company>, ICompany, IServerEntity<CompanyS>
    {
        #region 构造函数
        public Company(Dictionary<long, CompanyGroup> allGroupsDict, InstanceDic<long, PublicContact> allContactDict)
            : base()
        {
            groupsProxy = new OneToManyProxy<CompanyGroup>(this, allGroupsDict);
            // Contacts are associated with this company through each contact's own CompanyProxy id
            // rather than through a stored list.
            contactsProxy = new OneToManyInverseProxy<PublicContact>(this, allContactDict, new OneToManyInverseProxy<PublicContact>.CheckAssociation(CheckContactAssociation));
        }
        #endregion

        #region ICompany 成员
        /// <summary>
        /// 取得或设置企业缩写
        /// </summary>
        public string ShortName
        {
            get;
            set;
        }

        /// <summary>
        /// 取得或设置企业网站
        /// </summary>
        public string Website
        {
            get;
            set;
        }

        public Restriction Restriction
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// 一对多Inverse代理器，代理该企业的所有公共联系人
        /// </summary>
        public OneToManyInverseProxy<PublicContact> ContactsProxy
        {
            get { return contactsProxy; }
        }

        private bool CheckContactAssociation(PublicContact value)
        {
            return value.CompanyProxy.Id == this.Id;
        }
        /// <summary>
        /// 一对多代理器，代理该企业的企业分组
        /// </summary>
        public OneToManyProxy<CompanyGroup> GroupsProxy
        {
            get { return groupsProxy; }
        }

        private OneToManyProxy<CompanyGroup> groupsProxy;
        private OneToManyInverseProxy<PublicContact> contactsProxy;
        #region IServerEntity 成员

        public Xmpp.Protocol.Iq.Contact.CompanyS XmlObj
        {
            get { return xmlObj; }
        }

        Xmpp.Protocol.Iq.Contact.CompanyS xmlObj;
        #endregion

        #region IEntityElement 成员

        public agsXMPP.Xml.Dom.Element Element
        {
            get { return this.xmlObj; }
        }

        /// <summary>
        /// The raw server object is kept so that Element and XmlObj return it.
        /// </summary>
        public void CopyFrom(Xmpp.Protocol.Iq.Contact.CompanyS xmlObj)
        {
            this.xmlObj = xmlObj;

            base.CopyFrom(xmlObj);

            this.ShortName = xmlObj.ShortName;
            this.Website = xmlObj.Website;
            this.Restriction = xmlObj.Restriction;

            // The group ids are replaced by the server object's.
            GroupsProxy.Clear();
            foreach(var c in xmlObj.GroupList)
            {
                GroupsProxy.Add(c.Id);
            }
        }
        #endregion

        /// <summary>
        /// A company's permission is derived from its groups on every call, never cached.
        /// </summary>
        public bool CheckPermission(FunctionWeight function)
        {
            IPermission packagePermission = new ItemPermition(this.groupsProxy.ConvertValues<ILimited>());
            return packagePermission.Check(function);
        }


        public string FormId
        {
            get
            {
                return Id.ToString();
            }
        }
    }
}
