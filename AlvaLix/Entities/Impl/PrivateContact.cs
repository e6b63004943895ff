/*
 * Represents a personal contact. On top of the shared contact base, it stores ShareContactId from
 * the server object and fills its group memberships from the server object's group list. The
 * static All returns the collection held by the private contact DAO.
 */
using agsXMPP.Xml.Dom;
using AlvaLix.Enums;
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Proxy;
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Entities.Impl
{
    /// <summary>
    /// 个人联系人类
    /// </summary>
    public class PrivateContact : ContactBase<PrivateContact, PrivateContactGroup, PrivateContactS>, IPrivateContact
    {
        public static InstanceDic<long, PrivateContact> All
        {
            get { return Daos.PrivateContactDao.All; }
        }

        public PrivateContact(Dictionary<long, PrivateContactGroup> allGroupsDict)
            : base(allGroupsDict)
        { }

        #region 属性

        public long ShareContactId { get; set; }

        #endregion

        /// <summary>
        /// The group ids are replaced by the server object's, so a group the contact has left goes.
        /// </summary>
        protected override void DoCopyFrom(Xmpp.Protocol.Iq.Contact.PrivateContactS xmlObj)
        {
            ShareContactId = xmlObj.ShareContactId;
            // Clearing first means an empty GroupList leaves the contact in no group.
            this.GroupsProxy.Clear();
            foreach (PrivateContactGroupS item in xmlObj.GroupList)
            {
                this.GroupsProxy.Add(item.Id);
            }
        }
    }
}
