/*
 * Extends the basic contact fields with personal and company details and copies them to and from
 * the ContactS XMPP form. CopyFrom and CopyTo first run the ContactObject versions for the shared
 * fields and then map the extra ones. They are non-virtual overloads, so a call made through a
 * ContactObject-typed reference reaches only the base fields.
 */
using System;
using System.Collections.Generic;
using agsXMPP.protocol.Base;
using AlvaLix.Enums;

namespace AlvaLix.Entities.Impl
{
    public class Contact<T> : ContactObject<T>, IContact
    {
        public Contact()
        {
        }

        public void CopyFrom(ContactS obj)
        {
            base.CopyFrom(obj);
            this.Birthday = obj.Birthday;
            this.Birthplace = obj.Birthplace;
            this.Mobile = obj.Mobile;
            this.Sex = obj.Sex;
            this.CompanyName = obj.CompanyName;
            this.CompanyShortName = obj.CompanyShortName;
            this.Position = obj.Position;
            this.CompanyWebSite = obj.CompanyWebSite;
            this.CompanyAddress = obj.CompanyAddress;
            // The names differ here: the form's Department maps to DepartmentName, and CopyTo maps
            // it back.
            this.DepartmentName = obj.Department;
        }

        public void CopyTo(ContactS obj)
        {
            base.CopyTo(obj);
            obj.Birthday = this.Birthday;
            obj.Birthplace = this.Birthplace;
            obj.Mobile = this.Mobile;
            obj.Sex = this.Sex;
            obj.CompanyName = this.CompanyName;
            obj.CompanyShortName = this.CompanyShortName;
            obj.Position = this.Position;
            obj.CompanyWebSite = this.CompanyWebSite;
            obj.CompanyAddress = this.CompanyAddress;
            obj.Department = this.DepartmentName;
        }



        public String Mobile { get; set; }

        public bool HaveMobile
        {
            // Both null and empty count as having no mobile number.
            get { return !string.IsNullOrEmpty(this.Mobile); }
        }

        public DateTime? Birthday { get; set; }

        public Sex? Sex { get; set; }

        public string Birthplace { get; set; }

        public string Position { get; set; }

        public string CompanyShortName { get; set; }

        public virtual string CompanyName { get; set; }

        public string DepartmentName { get; set; }

        public virtual string CompanyWebSite { get; set; }

        public virtual string CompanyAddress { get; set; }

    }
}
