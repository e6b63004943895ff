/*
 * Abstract adapter that stands in for a contact by forwarding its properties to a wrapped
 * IContact, so reads and writes on the wrapper land on that one contact object and are seen by
 * anything else holding it. The constructor guarantees a non-null inner contact, so none of the
 * forwarding members needs a null check. The Have* flags judge whether a field is present from
 * null-or-empty strings, and CopyFrom refreshes the inner contact in place from server data.
 */
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using AlvaLix.Entities.Impl;


using System;
using agsXMPP.protocol.Base;
using AlvaLix.Enums;
namespace AlvaLix.Entities.Impl
{
    public abstract class ContactWrapper :IContactWrapper
    {
        /// <summary>
        /// Set once in the constructor and never replaced; the Contact getter exposes this same
        /// instance.
        /// </summary>
        private IContact contact;

        public IContact Contact
        {
            get { return contact; }
        }

        public ContactWrapper(IContact contact)
        {
            
            // A null argument gets a fresh Contact<object>, so the wrapper still has an inner
            // contact and the properties below do not hit a null reference.
            if (contact==null) 
            {
                this.contact = new Contact<object>() ;  
            }
            else 
            {
             this.contact = contact;
            }      
        }

        public void CopyFrom(agsXMPP.protocol.Base.ContactS contact)
        {
            // Updates the wrapped contact in place; the wrapper itself keeps no copy of the
            // fields.
            this.contact.CopyFrom(contact);
        }


        #region 委托方法
        public string Mobile
        {
            get { return contact.Mobile; }
            set { contact.Mobile = value; }
        }
        public DateTime? Birthday
        {
            get { return contact.Birthday; }
            set { contact.Birthday = value; }
        }
        public Sex? Sex
        {
            get { return contact.Sex; }
            set { contact.Sex = value; }
        }
        public string Birthplace
        {
            get { return contact.Birthplace; }
            set { contact.Birthplace = value; }
        }
        public string Name
        {
            get { return contact.Name; }
            set { contact.Name = value; }
        }
        public string QuickSearchCode
        {
            get { return contact.QuickSearchCode; }
            set { contact.QuickSearchCode = value; }
        }
        /// <summary>
        /// Telephone, TelephoneExt and HaveTelephone are virtual, so a subclass can redirect them
        /// without touching the stored contact.
        /// </summary>
        public virtual string Telephone
        {
            get { return contact.Telephone; }
            set { contact.Telephone = value; }
        }
        public virtual string TelephoneExt
        {
            get { return contact.TelephoneExt; }
            set { contact.TelephoneExt = value; }
        }
        public string Email
        {
            get { return contact.Email; }
            set { contact.Email = value; }
        }
        /// <summary>
        /// Id is forwarded too, so two wrappers over the same contact report and change the same
        /// Id.
        /// </summary>
        public long Id
        {
            get { return contact.Id; }
            set { contact.Id = value; }
        }
        public string Fax
        {
            get { return contact.Fax; }
            set { contact.Fax = value; }
        }

        public bool HaveMobile
        {
            // True only for a non-empty value: both null and "" count as missing, while whitespace
            // counts as present.
            get { return !string.IsNullOrEmpty(contact.Mobile); }
        }
        public virtual bool HaveTelephone
        {
            get { return !string.IsNullOrEmpty(contact.Telephone); }
        }
        public bool HaveTelephoneExt
        {
            get { return !string.IsNullOrEmpty(contact.TelephoneExt); }
        }
        public bool HaveEmail
        {
            get { return !string.IsNullOrEmpty(contact.Email); }
        }
        public bool HaveFax
        {
            get { return !string.IsNullOrEmpty(contact.Fax); }
        }
        public string FullTelphoneNo
        {
            // Read-only through the wrapper; the value comes straight from the wrapped contact and
            // cannot be set here.
            get { return contact.FullTelphoneNo; }
        }

        public string Description
        {
            get { return contact.Description; }
            set { contact.Description = value; }
        }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string Address
        {
            get { return contact.Address; }
            set { contact.Address = value; }
        }

        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName
        {
            get { return contact.CompanyName; }
            set { contact.CompanyName = value; }
        }

        /// <summary>
        /// 公司简称
        /// </summary>
        public string CompanyShortName
        {
            get { return contact.CompanyShortName; }
            set { contact.CompanyShortName = value; }
        }

        /// <summary>
        /// 职务
        /// </summary>
        public string Position
        {
            get { return contact.Position; }
            set { contact.Position = value; }
        }

        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName
        {
            get { return contact.DepartmentName; }
            set { contact.DepartmentName = value; }
        }

        /// <summary>
        /// 公司网址
        /// </summary>
        public string CompanyWebSite
        {
            get { return contact.CompanyWebSite; }
            set { contact.CompanyWebSite = value; }
        }

        /// <summary>
        /// 公司地址
        /// </summary>
        public string CompanyAddress
        {
            get { return contact.CompanyAddress; }
            set { contact.CompanyAddress = value; }
        }

        

        #endregion
    }
}
