/*
 * Keeps the most recent contacts, newest first, in a bindable list backed by a persistent store.
 * On first use the singleton loads every stored entry sorted by descending LastContactTime and
 * links each to its live contact object and pool. Register moves a contact to the front, creating
 * or updating its stored record and trimming the list to MAX; NotMake deletes an entry from both
 * the store and the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Daos;
using AlvaLix.Services.Impl;
using AlvaLix.Entities.Contact;
using AlvaLix.Entities.Contact.Impl;

namespace AlvaLix.Services.Log.Impl {
    class RecentContactManagerImpl : LocalEntityManagerBase<RecentContact, RecentContactDao>, IRecentContactManager {
        /// <summary>
        /// Largest number of entries Register keeps in the list and the store.
        /// </summary>
        private static readonly int MAX = 20;
        private System.ComponentModel.BindingList<RecentContact> recentContactList;

        private RecentContactManagerImpl() {
            this.recentContactList = new System.ComponentModel.BindingList<RecentContact>();
            var recentContactListResult = this.Dao.FindAll().OrderByDescending(c => c.LastContactTime).ToArray();
            if (recentContactListResult.Count() > 0) {
                // Contacts are resolved only here, against the All collections as they stand when
                // the singleton is first built.
                SetFrequentContactObject(recentContactListResult);
                foreach (var recentContact in recentContactListResult) {
                    this.recentContactList.Add(recentContact);
                }
            }
        }

        /// <summary>
        /// 设置通信录联系人的引用和连接池
        /// </summary>
        private void SetFrequentContactObject(IEnumerable<RecentContact> initList) {
            // Colleague, private and public keys are parsed as long, so a non-numeric key throws
            // FormatException; friend keys stay strings. A missing colleague or friend leaves the
            // entry unlinked, while a missing private or public contact still gets a pool but a
            // null ContactObject.
            foreach (IRecentContact recentContact in initList) {   
                if (recentContact.Type == Entities.Help.ContactType.Colleague) {
                    long id = long.Parse(recentContact.Key);
                    if (Colleague.All.ContainsKey(id)) {
                        recentContact.ContactObject = Colleague.All[id];
                        recentContact.ContactPool = new ColleaguePool(Colleague.All);
                    }
                }
                else if (recentContact.Type == Entities.Help.ContactType.Friend) {
                    var adminid = recentContact.Key;
                    if (Friend.All.ContainsKey(adminid)) {
                        recentContact.ContactObject = Friend.All[recentContact.Key];
                        recentContact.ContactPool = GetContactPool(recentContact.ContactObject);
                    }
                }
                else if (recentContact.Type == Entities.Help.ContactType.PrivateContact) {
                    PrivateContact contact = null;
                    long id = long.Parse(recentContact.Key);
                    if (PrivateContact.All.ContainsKey(id)) {
                        contact = PrivateContact.All[id];
                    }

                    recentContact.ContactObject = contact;
                    recentContact.ContactPool = new PrivateContactPool(PrivateContact.All);
                }
                else if (recentContact.Type == Entities.Help.ContactType.PublicContact) {
                    PublicContact contact = null;
                    long id = long.Parse(recentContact.Key);
                    if (PublicContact.All.ContainsKey(id)) {
                        contact = PublicContact.All[id];
                    }

                    recentContact.ContactObject = contact;
                    recentContact.ContactPool = new PublicContactPool(PublicContact.All);
                }
            }
        }

        private static RecentContactManagerImpl instance;
        /// <summary>
        /// Lazy singleton; its first access runs the constructor, which reads the whole store.
        /// </summary>
        public static RecentContactManagerImpl Instance {
            get {
                if (instance == null) {
                    instance = new RecentContactManagerImpl();
                }

                return instance;
            }
        }

        /// <summary>
        /// The live list, not a copy; BindingList raises ListChanged for each insert and removal,
        /// so bound views follow Register and NotMake.
        /// </summary>
        public System.ComponentModel.BindingList<RecentContact> RecentContactList {
            get {
                return this.recentContactList;
            }
        }

        /// <summary>
        /// Null is ignored; an entry already gone from the list is harmless here, since
        /// Collection.Remove then just returns false.
        /// </summary>
        public void NotMake(RecentContact recentContact) {
            if (recentContact == null) {
                return;
            }

            this.Dao.Remove(recentContact.Id);
            this.recentContactList.Remove(recentContact);
        }

        public void Register(IContactObject contactObj) {
            if (contactObj == null) {
                return;
            }

            string key = string.Empty;
            AlvaLix.Entities.Contact.IContactObjectPool pool = null;
            AlvaLix.Entities.Help.ContactType type;
            // Frequent-contact objects carry their own type, key and pool; other objects are
            // classified through their pool, and an object with no known pool is not recorded.
            if (contactObj is IFrequentContact) {
                var frequentContact = contactObj as IFrequentContact;
                type = frequentContact.Type;
                key = frequentContact.Key;
                pool = frequentContact.ContactPool;
            }
            else {
                pool = GetContactPool(contactObj);
                if (pool == null) {
                    return;
                }
                type = pool.ContactType;
                key = contactObj.Id.ToString();
            }

            RecentContact recentContactToModify = null;
            // An entry is matched by key and type together, so one key under two contact types
            // gives two separate entries.
            foreach (RecentContact c in this.recentContactList) {
                if (c.Key == key && c.Type == type) {
                    recentContactToModify = c;
                    break;
                }
            }

            if (recentContactToModify == null) {
                recentContactToModify = new RecentContact(contactObj, pool);
                Dao.Create(recentContactToModify);
            }
            else {
                recentContactToModify.LastContactTime = DateTime.Now;
                Dao.Save(recentContactToModify.Id, recentContactToModify);
                // Already first: the new time is saved but the list is left as is, skipping a
                // remove and reinsert that would raise two change events.
                if (recentContactList.First().Equals(recentContactToModify)) {
                    return;
                }
                else {
                    this.recentContactList.Remove(recentContactToModify);
                }
            }
            this.recentContactList.Insert(0, recentContactToModify);
            // Example: with 20 entries a new contact makes 21, so the entry at index 20, the
            // oldest, is removed here and NotMake deletes its stored record.
            if (this.recentContactList.Count > MAX) {
                RecentContact recentContactObjToRemove = recentContactList.Last();
                this.recentContactList.RemoveAt(this.recentContactList.Count - 1);
                this.NotMake(recentContactObjToRemove);
            }
        }
    }
}
