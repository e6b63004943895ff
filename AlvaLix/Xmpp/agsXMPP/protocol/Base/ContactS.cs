using System;
using agsXMPP.Xml.Dom;
using AlvaLix.Entities.Help;
using AlvaLix.Enums;
using AlvaLix.Services.Contact;

namespace agsXMPP.protocol.Base
{
    /// <summary>
    /// Fields every contact-like item carries, as attributes of an &lt;item&gt;.
    /// </summary>
    public class ContactObjectS : Element
    {
        public ContactObjectS()
        {
            TagName = "item";
        }

        public long Id
        {
            get { return GetAttributeLong("id"); }
            set { SetAttribute("id", value); }
        }

        public string Name
        {
            get { return GetAttribute("name"); }
            set { SetAttribute("name", value); }
        }

        public string Email
        {
            get { return GetAttribute("email"); }
            set { SetAttribute("email", value); }
        }

        public string Fax
        {
            get { return GetAttribute("fax"); }
            set { SetAttribute("fax", value); }
        }

        public string Telephone
        {
            get { return GetAttribute("telephone"); }
            set { SetAttribute("telephone", value); }
        }

        public string TelephoneExt
        {
            get { return GetAttribute("telephoneExt"); }
            set { SetAttribute("telephoneExt", value); }
        }

        public string QuickSearchCode
        {
            get { return GetAttribute("quickSearchCode"); }
            set { SetAttribute("quickSearchCode", value); }
        }

        public string Description
        {
            get { return GetAttribute("description"); }
            set { SetAttribute("description", value); }
        }

        public string Address
        {
            get { return GetAttribute("address"); }
            set { SetAttribute("address", value); }
        }
    }

    /// <summary>
    /// A person: the contact fields plus personal and company details; filled from the contact forms' info objects.
    /// </summary>
    public class ContactS : ContactObjectS
    {
        public DateTime? Birthday
        {
            get { return GetAttributeDateTime("birthday"); }
            set { SetAttribute("birthday", value); }
        }

        public string Birthplace
        {
            get { return GetAttribute("birthplace"); }
            set { SetAttribute("birthplace", value); }
        }

        public string Mobile
        {
            get { return GetAttribute("mobile"); }
            set { SetAttribute("mobile", value); }
        }

        /// <summary>
        /// Written by name (Male/Female); null when absent.
        /// </summary>
        public Sex? Sex
        {
            get { return HasAttribute("sex") ? GetAttributeEnum("sex", AlvaLix.Enums.Sex.Male) : (Sex?)null; }
            set { SetAttribute("sex", value.HasValue ? value.Value.ToString() : null); }
        }

        public string CompanyName
        {
            get { return GetAttribute("companyName"); }
            set { SetAttribute("companyName", value); }
        }

        public string CompanyShortName
        {
            get { return GetAttribute("companyShortName"); }
            set { SetAttribute("companyShortName", value); }
        }

        public string Position
        {
            get { return GetAttribute("position"); }
            set { SetAttribute("position", value); }
        }

        public string CompanyWebSite
        {
            get { return GetAttribute("companyWebSite"); }
            set { SetAttribute("companyWebSite", value); }
        }

        public string CompanyAddress
        {
            get { return GetAttribute("companyAddress"); }
            set { SetAttribute("companyAddress", value); }
        }

        public string Department
        {
            get { return GetAttribute("department"); }
            set { SetAttribute("department", value); }
        }

        /// <summary>
        /// What the contact is (a colleague, a public contact, a server extension ...), by name.
        /// </summary>
        public ContactType OType
        {
            get { return GetAttributeEnum("otype", ContactType.UnDefined); }
            set { SetAttribute("otype", value.ToString()); }
        }

        public void Fill(BaseInfo info)
        {
            Name = info.Name;
            QuickSearchCode = info.QuickSearchName;
            Sex = info.Sex;
            Birthday = info.Birthday;
            Birthplace = info.Birthplace;
            Description = info.Description;
        }

        public void Fill(ContactInfo info)
        {
            Email = info.Email;
            Fax = info.Fax;
            Telephone = info.Telephone;
            TelephoneExt = info.TelephoneExt;
            Mobile = info.Mobile;
        }

        public void Fill(PositionInfo info)
        {
            Position = info.Position;
            Department = info.Department;
            CompanyName = info.CompanyName;
            CompanyShortName = info.CompanyShortName;
            CompanyWebSite = info.CompanyWebSite;
            CompanyAddress = info.CompanyAddress;
        }
    }
}
