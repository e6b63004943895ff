/*
 * Manages the user's frequent contacts. The list is loaded from the DAO once, when the singleton
 * is created, and each stored entry is then linked to its contact object and pool by its type and
 * stored key. Make and NotMake keep the DAO and the in-memory list in step, and each raises its
 * add or remove event after the change.
 */
using System;
using System.Collections.Generic;
using AlvaLix.Entities;
using AlvaLix.Entities.Impl;
using AlvaLix.Entities.Contact;
using AlvaLix.Entities.Contact.Impl;
using AlvaLix.Daos;
using AlvaLix.Entities.Help;
using AlvaLix.Services.Impl;

namespace AlvaLix.Services.Log.Impl
{
    internal class FrequentContactManagerImpl : LocalEntityManagerBase<FrequentContact, FrequentContactDao>, IFrequentContactManager
    {
        private static IFrequentContactManager instance;

        public static IFrequentContactManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FrequentContactManagerImpl();
                }

                return instance;
            }
        }

        /// <summary>
        /// Linking happens only here, so the contact stores must already be filled before the first
        /// Instance access; otherwise colleague and friend entries get no contact object.
        /// </summary>
        private FrequentContactManagerImpl()
        {
            frequentContactList = Dao.FindAll();

            if (frequentContactList.Count > 0)
            {
                SetFrequentContactObject(frequentContactList);
            }
        }

        private void SetFrequentContactObject(IEnumerable<FrequentContact> initList)
        {
            foreach (IFrequentContact frequentContact in initList)
            {
                if (frequentContact.Type == ContactType.Colleague)
                {
                    // Colleague, private and public keys are parsed as Int64 ids, which throws on
                    // a non-numeric key, while friend keys are used as strings.
                    long id = Int64.Parse(frequentContact.Key);
                    // A colleague or friend missing from its store is left with no contact object
                    // or pool, whereas private and public entries always get a pool and may get a
                    // null contact object.
                    if (Colleague.All.ContainsKey(id))
                    {
                        frequentContact.ContactObject = Colleague.All[id];
                        frequentContact.ContactPool = new ColleaguePool(Colleague.All);
                    }
                }
                else if (frequentContact.Type == ContactType.Friend)
                {
                    string id = frequentContact.Key;
                    if (Friend.All.ContainsKey(id))
                    {
                        frequentContact.ContactObject = Friend.All[id];
                        // Friends get their pool from GetContactPool, while colleagues get a new
                        // ColleaguePool over the whole store.
                        frequentContact.ContactPool = GetContactPool(frequentContact.ContactObject);
                    }
                }
                else if (frequentContact.Type == ContactType.PrivateContact)
                {
                    PrivateContact con = null;
                    long id = Int64.Parse(frequentContact.Key);
                    if (PrivateContact.All.ContainsKey(id))
                    {
                        con = PrivateContact.All[id];
                    }
                    frequentContact.ContactObject = con;
                    frequentContact.ContactPool = new PrivateContactPool(PrivateContact.All);

                }
                else if (frequentContact.Type == ContactType.PublicContact)
                {
                    PublicContact con = null;
                    long id = Int64.Parse(frequentContact.Key);
                    if (PublicContact.All.ContainsKey(id))
                    {
                        con = PublicContact.All[id];
                    }
                    frequentContact.ContactObject = con;
                    frequentContact.ContactPool = new PublicContactPool(PublicContact.All);
                }
            }
        }

        private ICollection<FrequentContact> frequentContactList;
        public ICollection<FrequentContact> FrequentContactList
        {
            get { return frequentContactList; }
        }

        public void Make(IContactObject contactObj)
        {
            IContactObjectPool pool = GetContactPool(contactObj);
            FrequentContact frequentContact = new FrequentContact(contactObj, pool);

            // The entry is persisted first, then added to the list, then OnAddEvent is raised with
            // the new entry as sender.
            Dao.Create(frequentContact);
            frequentContactList.Add(frequentContact);

            if (OnAddEvent != null)
            {
                OnAddEvent(frequentContact, EventArgs.Empty);
            }
        }

        public void NotMake(FrequentContact frequentContact)
        {
            // If storage no longer holds this id, the list stays unchanged and no event fires.
            IFrequentContact frequentContact1 = Dao.Find(frequentContact.Id);
            if (frequentContact1 == null)
            {
                return;
            }

            Dao.Remove(frequentContact.Id);
            // Removal from the list uses the collection's own equality for the passed object, and
            // OnRemoveEvent receives that object as sender.
            frequentContactList.Remove(frequentContact);

            if (OnRemoveEvent != null)
            {
                OnRemoveEvent(frequentContact, EventArgs.Empty);
            }
        }

        public event EventHandler OnAddEvent;

        public event EventHandler OnRemoveEvent;
    }
}
