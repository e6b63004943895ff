/*
 * Public contact entity that links to its groups through the base group proxy and to its company
 * through a ManyToOneProxy, each given a dictionary by the constructor. DoCopyFrom loads the
 * company, restriction and group ids from the protocol object, and CheckPermission asks the
 * contact's groups whether a function is allowed.
 */
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Entities.Impl.Base;

using agsXMPP.protocol.Base;
using AlvaLix.Entities.Security;
using AlvaLix.Entities.Proxy;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 公共联系人的实现!该类在进行组有关的操作时与联系人操作无关
    /// </summary>
    public class PublicContact : ContactBase<PublicContact, PublicContactGroup, PublicContactS>, IPublicContact
    {
        public static InstanceDic<long, PublicContact> All
        {
            // Shared dictionary held by the DAO; adding through its Add overloads or removing
            // through its Remove raises DicChanged for its subscribers.
            get { return Daos.PublicContactDao.All; }
        }

        #region 私有变量
        /// <summary>
        /// 所属公司实体代理！
        /// </summary>
        private ManyToOneProxy<Company> companyProxy;
        #endregion

        #region 构造方法
        /// <summary>
        /// 通过简单的构造方法，创建实体
        /// </summary>
        /// <param name="allGroupsDict">所有联系人组集合!！</param>
        /// <param name="allCompanysDict"></param>
        public PublicContact(Dictionary<long, PublicContactGroup> allGroupsDict, Dictionary<long, Company> allCompanysDict)
            : base(allGroupsDict)
        {
            // The company proxy gets allCompanysDict, just as the base gets allGroupsDict for
            // groups.
            this.companyProxy = new ManyToOneProxy<Company>(this, allCompanysDict);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获得联系人所属公司代理
        /// </summary>
        public ManyToOneProxy<Company> CompanyProxy
        {
            get { return companyProxy; }
        }

        /// <summary>
        /// 获得或设置联系人所属公司直接名称，如果设置了代理则以代理中名称为主
        /// </summary>
        public override string CompanyName
        {
            // A company entity in the proxy wins: its Name, or empty if that Name is null; the
            // directly stored name is returned only while the proxy has no entity.
            get { return CompanyProxy.Entity == null ? base.CompanyName : (CompanyProxy.Entity.Name == null ? string.Empty : CompanyProxy.Entity.Name); }
            set { base.CompanyName = value; }
        }

        #endregion

        #region IPublicContact 成员
        /// <summary>
        /// 联系人的权重值！用于客户端中提权
        /// </summary>
        public Restriction Restriction { get; set; }

        #endregion

        #region ILocalEntity 成员
        protected override void DoCopyFrom(AlvaLix.Xmpp.Protocol.Iq.Contact.PublicContactS xmlObj)
        {
            //复制联系人所属的公司
            CompanyProxy.Id = xmlObj.CompanyId;
            // Goes through the override's setter, which stores into base.CompanyName; this name
            // shows only while the proxy has no company entity.
            CompanyName = xmlObj.CompanyName;
            this.Restriction = xmlObj.Restriction;

            //复制联系人所在的组
            GroupsProxy.Clear();
            // The group proxy was cleared just above, so group ids from an earlier copy do not
            // remain alongside those in xmlObj.GroupList.
            foreach (PublicContactGroupS xmlGroup in xmlObj.GroupList )
            {
                GroupsProxy.Add(xmlGroup.Id);
            }
        }
        #endregion

        #region ILimited 成员
        /// <summary>
        /// 检查当前联系人是否具备指定功能
        /// 联系人所在联系人组实体一定具备该功能
        /// </summary>
        /// <param name="function"></param>
        /// <returns></returns>
        public bool CheckPermission(FunctionWeight function)
        {
            // The groups are converted to ILimited and wrapped in an ItemPermition; the result is
            // whatever its Check returns for function.
            IPermission permission = new ItemPermition(this.GroupsProxy.ConvertValues<ILimited>());
            return permission.Check(function);
        }
        #endregion
    }
}
