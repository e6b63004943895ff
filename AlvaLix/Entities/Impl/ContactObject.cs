/*
 * Base for contact entities. It stores the id, name, phone numbers, email, fax, address and
 * quick-search code, and copies them to and from the ContactObjectS XMPP form. The Have flags and
 * FullTelphoneNo are recomputed from the stored strings on every read.
 */
using System;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Impl
{
    public abstract class ContactObject<T> : IContactObject
    {
        private String name;

        public ContactObject()
        {
        }

        public void CopyFrom(agsXMPP.protocol.Base.ContactObjectS obj)
        {
            this.Email = obj.Email;
            this.Fax = obj.Fax;
            this.Id = obj.Id;
            // A null or empty incoming name keeps the current Name, so a partial update cannot
            // blank it. CopyTo, by contrast, writes Name unconditionally.
            if (!String.IsNullOrEmpty(obj.Name))
            {
                this.Name = obj.Name;
            }
            this.QuickSearchCode = obj.QuickSearchCode;
            this.Telephone = obj.Telephone;
            this.TelephoneExt = obj.TelephoneExt;
            this.Description = obj.Description;
            this.Address = obj.Address;
        }

        public void CopyTo(agsXMPP.protocol.Base.ContactObjectS obj)
        {
            obj.Email = this.Email;
            obj.Fax = this.Fax;
            obj.Id = this.Id;
            obj.Name = this.Name;
            obj.QuickSearchCode = this.QuickSearchCode;
            obj.Telephone = this.Telephone;
            obj.TelephoneExt = this.TelephoneExt;
            obj.Description = this.Description;
            obj.Address = this.Address;
        }

        public long Id { get; set; }

        /// <summary>
        /// Virtual so subclasses can redirect the name; CopyFrom and CopyTo both go through this
        /// property.
        /// </summary>
        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string QuickSearchCode { get; set; }

        public virtual String Telephone { get; set; }

        public virtual String Email { get; set; }

        public virtual String TelephoneExt { get; set; }

        public virtual string Fax { get; set; }



        public bool HaveTelephone
        {
            get { return !string.IsNullOrEmpty(this.Telephone); }
        }

        public bool HaveEmail
        {
            get { return !string.IsNullOrEmpty(this.Email); }
        }

        public bool HaveFax
        {
            get { return !string.IsNullOrEmpty(this.Fax); }
        }

        public bool HaveTelephoneExt
        {
            get { return !string.IsNullOrEmpty(this.TelephoneExt); }
        }

        public String FullTelphoneNo
        {
            get
            {
                // Telephone "8888" with extension "12" gives "8888-12". Without an extension,
                // Telephone is returned as is, possibly null. An extension with no telephone gives
                // "-12".
                return this.HaveTelephoneExt ? Telephone + "-" + TelephoneExt : this.Telephone;
            }
        }

        public string Description { get; set; }


        public string Address { get; set; }
    }
}
