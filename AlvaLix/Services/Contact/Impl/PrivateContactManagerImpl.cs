/*
 * Manages private contacts through a static PrivateContactDao shared with ServerEntityManagerBase.
 * Create and Save both build a PrivateContactS from the info objects and groups before writing it
 * to the DAO. After an update or removal, the contact's frequent-contact entry, looked up by id
 * and ContactType.PrivateContact, has its matching dropped. On update the matching is also
 * rebuilt, so quick-message matching follows the stored data. FindByCondition scans every stored
 * contact in memory and returns one search result per contact that matches.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Help;

using agsXMPP.protocol.Base;
using agsXMPP.protocol.x.data;
using agsXMPP.Xml.Dom;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Entities.Impl.Base;
using AlvaLix.Services.Impl;
using AlvaLix.Daos;
using AlvaLix.Services.Log;

#endregion

namespace AlvaLix.Services.Contact.Impl
{
    public class PrivateContactManagerImpl : ServerEntityManagerBase<PrivateContact>, IPrivateContactManager, IServerEntityManager<PrivateContact>
    {
        private static PrivateContactDao dao = new PrivateContactDao();
        public PrivateContactManagerImpl()
            : base(dao)
        {
        }

        public void Create(BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo, IEnumerable<PrivateContactGroup> groups)
        {
            // Insert has no frequent-contact step, since a new contact has no entry to match yet.
            PrivateContactS cs = Build(baseInfo, contactFields, positionInfo, groups);
            dao.Insert(cs);
        }

        /// <summary>
        /// Merges the three info objects into one PrivateContactS and appends each group's Element
        /// as a child; when groups is null the contact is stored with no group children.
        /// </summary>
        private PrivateContactS Build(BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo, IEnumerable<PrivateContactGroup> groups)
        {
            PrivateContactS cs = new PrivateContactS();
            cs.Fill(baseInfo);
            cs.Fill(contactFields);
            cs.Fill(positionInfo);
            if (groups != null)
            {
                foreach (PrivateContactGroup group in groups)
                {
                    cs.AddChild(group.Element);
                }
            }

            return cs;
        }

        public void Save(long id, BaseInfo baseInfo, ContactInfo contactFields, PositionInfo positionInfo, IEnumerable<PrivateContactGroup> groups)
        {
            PrivateContactS cs = Build(baseInfo, contactFields, positionInfo, groups);
            // The update is written before the frequent-contact lookup, so the rebuilt matching
            // uses the saved data.
            dao.Update(id, cs);

            // GetFrequentContact uses SingleOrDefault, so it returns null when no entry matches
            // and throws if more than one entry has this id and type.
            FrequentContact frequentContact = GetFrequentContact(id, ContactType.PrivateContact);
            if(frequentContact != null)
            {
                //先删除做这个联系人的快信匹配关系，然后再创建新的匹配关系
                LogManagerFacade.FrequentContactManager.NotMake(frequentContact);
                // NotMake runs first so the old matching is removed before Make builds it again
                // from the same ContactObject.
                LogManagerFacade.FrequentContactManager.Make(frequentContact.ContactObject);
            }
        }

        public override void Remove(long id)
        {
            // Deletes through the shared DAO first; the frequent-contact matching is removed
            // afterwards but is not rebuilt.
            base.Remove(id);
            FrequentContact frequentContact = GetFrequentContact(id, ContactType.PrivateContact);
            if (frequentContact != null)
            {
                LogManagerFacade.FrequentContactManager.NotMake(frequentContact);
            }
        }

        #region IPrivateContactManager 成员

        /// <summary>
        /// Fields are checked in order: name, quick search code, telephone, mobile. The first field
        /// that matches decides the result, so a contact appears at most once. Name and quick code
        /// are lowercased before the Contains test, but the phone numbers are compared as they are.
        /// For example, searchInfo "zh" matches the name "Zhang" through "zhang".
        /// </summary>
        public List<SearchResultObject> FindByCondition(string searchInfo)
        {
            List<SearchResultObject> objs = new List<SearchResultObject>();
            ICollection<PrivateContact> contacts = dao.FindAll();
            foreach (PrivateContact contact in contacts)
            {
                if (!string.IsNullOrEmpty(contact.Name) && contact.Name.ToLower().Contains(searchInfo))
                {
                    // A name match records an empty string as the matched text. The other branches
                    // record the field value that matched.
                    SearchResultObject sro = new SearchResultObject(string.Empty, contact, false);
                    objs.Add(sro);
                }
                else if (!string.IsNullOrEmpty(contact.QuickSearchCode) && contact.QuickSearchCode.ToLower().Contains(searchInfo))
                {
                    SearchResultObject sro = new SearchResultObject(contact.QuickSearchCode, contact, false);
                    objs.Add(sro);
                }
                else if (contact.HaveTelephone && contact.Telephone.Contains(searchInfo))
                {
                    SearchResultObject sro = new SearchResultObject(contact.Telephone, contact, false);
                    objs.Add(sro);
                }
                else if (contact.HaveMobile && contact.Mobile.Contains(searchInfo))
                {
                    SearchResultObject sro = new SearchResultObject(contact.Mobile, contact, false);
                    objs.Add(sro);
                }
            }

            return objs;
        }

        #endregion

        #region IPrivateContactManager 成员


        public ICollection<PrivateContact> GetAll()
        {
            // Returned as is, without the copy or sort that the group manager's GetAll applies.
            return PrivateContactDao.All.Values;
        }

        #endregion
    }
}
