/*
 * Serves contact data through a single instance that is created lazily and reused. Start has a
 * series of managers load their groups and entries. RequestContact sorts a number string into
 * mobile, telephone or extension and sends a contact query for it. The reply can come back through
 * a callback. GetRecentContactList links the recent-contact entries to colleague and friend
 * objects that are already loaded.
 */
using System;
using System.Collections.Generic;
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.iq.disco;
using agsXMPP.protocol.Base;

using AlvaLix.Services;
using AlvaLix.Entities;
using AlvaLix.Entities.Help;

using ContactIq = AlvaLix.Xmpp.Protocol.Iq.Contact.ContactIq;
using ContactQuery = AlvaLix.Xmpp.Protocol.Iq.Contact.ContactQuery;
using ContactS = agsXMPP.protocol.Base.ContactS;
using AlvaLix.Entities.Impl;
using AlvaLix.Util;

namespace AlvaLix.Services.Impl
{
    class ContactManagerImpl:ManagerBase, IContactManager
    {
        static ContactManagerImpl instance;

        /// <summary>
        /// The first get creates the instance, and every later get returns that same object.
        /// </summary>
        public static ContactManagerImpl Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ContactManagerImpl();
                }
                return instance;
            }
        }

        /// <summary>
        /// The constructor is private, so other code obtains the object only through Instance.
        /// </summary>
        ContactManagerImpl()
        {

        }

        /// <summary>
        /// 读取服务器保存的单位、公共联系人、私人联系人（分组在前，条目按编号连到分组）
        /// </summary>
        public override void Start()
        {
            Contact.ContactManagerFacade.CompanyGroupManager.FindAll();
            Contact.ContactManagerFacade.CompanyManager.FindAll();
            Contact.ContactManagerFacade.PublicContactGroupManager.FindAll();
            Contact.ContactManagerFacade.PublicContactManager.FindAll();
            Contact.ContactManagerFacade.PrivateContactGroupManager.FindAll();
            Contact.ContactManagerFacade.PrivateContactManager.FindAll();
        }

        public IChatter CreateInstance(Jid jid)
        {
            return Chatter.CreateInstance(jid);
        }

        public IContact GetContact(string phoneNo)
        {
            throw new NotImplementedException();
        }

        public void RequestContact(string phoneNo, IContactOwner owner)
        {
            // The owner and the number are packed into the callback argument, so
            // OnRequestContactResult can find the owner when the reply arrives.
            RequestContact(phoneNo, new IqCB(OnRequestContactResult), new RequestContactArgs() { Owner = owner, CallNo = phoneNo});
        }

        /// <summary>
        /// This struct is boxed when it is passed as an object, and the handler unboxes it with a
        /// cast.
        /// </summary>
        struct RequestContactArgs
        {
            public IContactOwner Owner;
            public string CallNo;
        }

        void OnRequestContactResult(object sender, IQ iq, object obj)
        {
            // Only a result reply reaches the owner. An error or any other reply type leaves the
            // owner untouched.
            if (iq.Type == IqType.result)
            {
                var query = iq.Query as ContactQuery;
                // The item parsed from the reply's contact query is handed to the owner through
                // SetContact.
                var cObj = query.GetItem();
                ((RequestContactArgs)obj).Owner.SetContact(cObj);
            }
        }

        /// <summary>
        /// The formats are tried in order: mobile, then telephone, then extension, and the first
        /// one that matches decides the request. A string that matches none of them sends nothing,
        /// so the callback never runs.
        /// </summary>
        public void RequestContact(string phoneNo, IqCB cb, object cbArg)
        {
            if (phoneNo.ValidateMobileNumber())
            {
                this.RequestContactByMobile(phoneNo, cb, cbArg);
            }
            else if (phoneNo.ValidateTelephoneNumber())
            {
                this.RequestContactByTelephone(phoneNo, cb, cbArg);
            }
            else if (phoneNo.ValidateTelephoneExt())
            {
                this.RequestContactByTelephoneExt(phoneNo, cb, cbArg);
            }
        }

        void RequestContactByMobile(string mobile, IqCB cb, object cbArg)
        {
            // Each request variant builds a get IQ from the user's own JID, holding one ContactS
            // item with only the field being searched.
            ContactIq iq = new ContactIq();
            iq.From = this.Connection.MyJID;
            iq.Type = IqType.get;
            iq.Query.AddItem(new ContactS { Mobile = mobile });

            // With no callback the IQ is simply sent. With a callback, IqGrabber routes the
            // matching reply to cb together with cbArg.
            if (cb == null)
            {
                this.Connection.Send(iq);
            }
            else
            {
                this.Connection.IqGrabber.SendIq(iq, cb, cbArg);
            }
        }

        void RequestContactByTelephone(string telephone, IqCB cb, object cbArg)
        {
            ContactIq iq = new ContactIq();
            iq.From = this.Connection.MyJID;
            iq.Type = IqType.get;
            iq.Query.AddItem(new ContactS { Telephone = telephone });

            if (cb == null)
            {
                this.Connection.Send(iq);
            }
            else
            {
                this.Connection.IqGrabber.SendIq(iq, cb, cbArg);
            }
        }

        void RequestContactByTelephoneExt(string telephoneExt, IqCB cb, object cbArg)
        {
            ContactIq iq = new ContactIq();
            iq.From = this.Connection.MyJID;
            iq.Type = IqType.get;
            iq.Query.AddItem(new ContactS { TelephoneExt = telephoneExt });

            if (cb == null)
            {
                this.Connection.Send(iq);
            }
            else
            {
                this.Connection.IqGrabber.SendIq(iq, cb, cbArg);
            }
        }

        public IList<IRecentContact> GetRecentContactList()
        {
            // The list is copied, but the entries are the same objects, so setting ContactObject
            // below changes the shared entries too.
            IList<IRecentContact> recentContacts = new List<IRecentContact>(Log.LogManagerFacade.RecentContactManager.RecentContactList);

            foreach (IContactObjectRefrence refObj in recentContacts)
            {
                if (refObj.Type == ContactType.Colleague)
                {
                    // Colleague keys are parsed as long values to match Colleague.All, and a key
                    // that is not a number makes long.Parse throw. Friend keys are used as plain
                    // strings.
                    long key = long.Parse(refObj.Key);
                    // If no loaded object has the key, the entry's ContactObject is left as it
                    // was.
                    if (Colleague.All.ContainsKey(key))
                    {
                        refObj.ContactObject = Colleague.All[key];
                    }
                }
                else if (refObj.Type == ContactType.Friend)
                {
                    string key = refObj.Key;
                    if (Friend.All.ContainsKey(key))
                    {
                        refObj.ContactObject = Friend.All[key];
                    }
                }
            }

            return recentContacts;
        }
    }
}
