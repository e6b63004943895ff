/*
 * Defines the jabber:x:iq:structure query, its IQ wrapper and a searchcompany child element.
 * Structure reads colleague, position, department and search-company children back as typed lists,
 * and each list holds only children of its type. It can also append roster items straight into its
 * children. SearchCompanyS keeps every field as a string attribute, with no parsing or checks.
 */
using System.Collections.Generic;
using agsXMPP.Xml.Dom;
using AlvaLix.Xmpp.Protocol.Iq.Contact;

namespace AlvaLix.Xmpp.Protocol.Iq.Structure
{
    public class StructureIq : agsXMPP.protocol.iq.Base.IqBase<Structure>
    {
        public StructureIq()
        {
        }

        /// <summary>
        /// Lets the caller choose the IQ type; the parameterless constructor leaves the type to
        /// IqBase.
        /// </summary>
        public StructureIq(agsXMPP.protocol.client.IqType type)
            : base(type)
        {
        }
    }

    public class Structure : Element
    {
        public Structure()
        {
            TagName = "query";
            Namespace = "jabber:x:iq:structure";
        }

        public List<ColleagueS> GetColleagues()
        {
            return SelectElements<ColleagueS>();
        }

        public List<PositionS> GetPositions()
        {
            return SelectElements<PositionS>();
        }

        public List<DepartmentS> GetDepartments()
        {
            return SelectElements<DepartmentS>();
        }
        public List<SearchCompanyS> GetSearchCompanys()
        {
            return SelectElements<SearchCompanyS>();
        }

        public void AddRosterItem(agsXMPP.protocol.Base.RosterItem r)
        {
            // Appends straight to ChildNodes, so items land in call order and duplicates are not
            // detected.
            ChildNodes.Add(r);
        }
    }

    public class SearchCompanyS : Element
    {
        public SearchCompanyS()
        {
            // No namespace is set here, unlike the enclosing query.
            TagName = "searchcompany";
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the tag name is set before the name
        /// attribute is written.
        /// </summary>
        public SearchCompanyS(string name)
            : this()
        {
            this.name = name;
        }

        public string xukezheng 
        {
            get
            {
                return GetAttribute("xukezheng");
            }
            set
            {
                SetAttribute("xukezheng",value);
            }
        }

        public string youxiaoqi
        {
            get
            {
                return GetAttribute("youxiaoqi");
            }
            set
            {
                SetAttribute("youxiaoqi", value);
            }
        }

        public string contact
        {
            get
            {
                return GetAttribute("contact");
            }
            set
            {
                SetAttribute("contact", value);
            }
        }

        public string telephone
        {
            get
            {
                return GetAttribute("telephone");
            }
            set
            {
                SetAttribute("telephone", value);
            }
        }
        public string email
        {
            get
            {
                return GetAttribute("email");
            }
            set
            {
                SetAttribute("email", value);
            }
        }
        public string name 
        {
            get
            {
                return GetAttribute("name");
            }
            set
            {
                SetAttribute("name",value);
            }
        }

        public string shortName 
        {
            get
            {
                // The attribute name is shortName with a capital N. Attribute names are
                // case-sensitive, so it does not match the shortname attribute used by CompanyS.
                return GetAttribute("shortName");
            }
            set
            {
                SetAttribute("shortName",value);
            }
        }

    }
}
