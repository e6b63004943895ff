/*
 * Manages public contacts over a shared data-access object: it creates, updates, removes and lists
 * contacts, and searches them by name, quick-search code or phone. Create and Save both assemble
 * the record through Build, so both write paths fill it the same way. After an update or removal
 * it looks up the frequent-contact entry for that id. If one exists, it withdraws the entry, and
 * on update it makes a new one from the entry's contact object.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Daos;
using AlvaLix.Entities;
using agsXMPP.protocol.Base;
using agsXMPP.protocol.client;
using agsXMPP;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Help;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Entities.Impl;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Daos.Base;

using AlvaLix.Services.Impl;
using AlvaLix.Services.Log;

namespace AlvaLix.Services.Contact.Impl
{
    public class PublicContactManagerImpl
        : ServerEntityManagerBase<PublicContact>, IPublicContactManager
    {
        /// <summary>
        /// A single static dao is shared by every instance and also passed to the base class, so
        /// the base's operations and this class's direct calls use the same store.
        /// </summary>
        private static PublicContactDao dao=new PublicContactDao();

        public PublicContactManagerImpl()
            : base(dao)
        {
        }

        #region IPublicContactManager 成员

        public void Create(BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo,
            IEnumerable<PublicContactGroup> groups, Company company)
        {
            PublicContactS item = Build(baseInfo, contactFields, positionInfo, groups, company);
            dao.Insert(item);
        }

        private PublicContactS Build(BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo,
            IEnumerable<PublicContactGroup> groups, Company company)
        {
            PublicContactS publicContactS = new PublicContactS();

            publicContactS.Fill(baseInfo);
            publicContactS.Fill(contactFields);
            publicContactS.Fill(positionInfo);

            // A null company leaves CompanyId unset.
            if (company != null)
            {
                publicContactS.CompanyId = company.Id;
            }

            // Each group's Element is added as a child of the record, so the record carries its
            // group membership. A null sequence adds nothing.
            if (groups != null)
            {
                foreach (PublicContactGroup group in groups)
                {
                    publicContactS.AddChild(group.Element);
                }
            }
            return publicContactS;
        }

        public void Save(long id, BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo,
            IEnumerable<PublicContactGroup> groups, Company company)
        {
            PublicContactS item = Build(baseInfo, contactFields, positionInfo, groups, company);
            dao.Update(id, item);

            FrequentContact frequentContact;
            // The lookup runs after the update. NotMake then Make withdraws the old entry and
            // makes a new one from its ContactObject.
            frequentContact = base.GetFrequentContact(id, ContactType.PublicContact);
            if (frequentContact != null)
            {
                LogManagerFacade.FrequentContactManager.NotMake(frequentContact);
                LogManagerFacade.FrequentContactManager.Make(frequentContact.ContactObject);
            }
        }

        public override void Remove(long id)
        {
            base.Remove(id);

            FrequentContact frequentContact;
            // The lookup runs after base.Remove, and any entry it finds is withdrawn from the
            // frequent contacts.
            frequentContact = base.GetFrequentContact(id, ContactType.PublicContact);
            if (frequentContact != null)
            {
                LogManagerFacade.FrequentContactManager.NotMake(frequentContact);
            }
        }

        /// <summary>
        /// 根据搜索条件得到列表
        /// 搜索不区分大小写
        /// </summary>
        /// <param name="searchInfo"></param>
        /// <returns></returns>
        public List<SearchResultObject> FindByCondition(string searchInfo)
        {
            List<SearchResultObject> contactList = new List<SearchResultObject>();

            foreach (PublicContact item in dao.FindAll())
            {
                // Only the contact's fields are lowered, not searchInfo. The branches are tried in
                // order and the first match wins, so each contact is listed at most once. For
                // example, a contact whose name and mobile both match gives one result with an
                // empty match string.
                if (!String.IsNullOrEmpty(item.Name) && item.Name.ToLower().Contains(searchInfo) )
                {
                    SearchResultObject searchObject = new SearchResultObject(String.Empty, item, false);
                    contactList.Add(searchObject);
                }
                else if (!String.IsNullOrEmpty(item.QuickSearchCode ) && item.QuickSearchCode.ToLower().Contains(searchInfo) )
                {
                    SearchResultObject searchObject = new SearchResultObject(item.QuickSearchCode, item, false);
                    contactList.Add(searchObject);
                }
                else if (item.HaveTelephone && item.Telephone.Contains(searchInfo))
                {
                    SearchResultObject searchObject = new SearchResultObject(item.Telephone, item, false);
                    contactList.Add(searchObject);
                }
                else if (item.HaveMobile && item.Mobile.Contains(searchInfo))
                {
                    SearchResultObject searchObject = new SearchResultObject(item.Mobile, item, false);
                    contactList.Add(searchObject);
                }
            }
            return contactList;
        }

        public ICollection<PublicContact> GetAll()
        {
            // Reads the static All collection on PublicContactDao rather than going through the
            // dao instance.
            return PublicContactDao.All.Values;
        }

        #endregion
    }
}
