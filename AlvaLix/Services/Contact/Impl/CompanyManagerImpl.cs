/*
 * Creates, updates and lists company records. Create and Save both pass their arguments to Build,
 * which copies each field onto a new CompanyS protocol element and appends each group's element as
 * a child. Create then hands that element to the shared CompanyDao to insert, and Save hands it
 * over to update by id. GetAll reads the DAO's static All map and returns its values ordered by
 * name.
 */
using System.Collections.Generic;
using AlvaLix.Xmpp.Protocol.Iq.Contact;
using agsXMPP.protocol;
using AlvaLix.Daos;
using System.Linq;
using ServerEntityManagerBase = AlvaLix.Services.Impl.ServerEntityManagerBase<AlvaLix.Entities.Impl.Company>;
using CompanyGroup = AlvaLix.Entities.Impl.CompanyGroup;
using Node = agsXMPP.Xml.Dom.Node;
using XDataFormType = agsXMPP.protocol.x.data.XDataFormType;
using CompanyGroupS = AlvaLix.Xmpp.Protocol.Iq.Contact.CompanyGroupS;

namespace AlvaLix.Services.Contact.Impl
{
    public class CompanyManagerImpl : ServerEntityManagerBase, ICompanyManager
    {
        /// <summary>
        /// One static DAO serves every instance. The same object goes to the base constructor, so
        /// base-class operations and this class's Insert and Update calls use it.
        /// </summary>
        private static CompanyDao dao = new CompanyDao();

        public CompanyManagerImpl()
            : base(dao)
        {
        }

        public void Create(string name, string ShortName,string quickSearchCode,string telephone, string email, string fax, string address, string website, string description,
                            IEnumerable<CompanyGroup> groups)
        {
            CompanyS companyS = Build(name, ShortName, quickSearchCode,telephone, email, fax, address, website, description, groups);
            dao.Insert(companyS);
        }
         
        private CompanyS Build(string name, string ShortName,string quickSearchCode,string telephone, string email, string fax, string Address, string website, string description,
                        IEnumerable<CompanyGroup> groups)
        {
            CompanyS companyS = new CompanyS();
            companyS.Name = name;
            companyS.ShortName = ShortName;
            companyS.QuickSearchCode = quickSearchCode;
            companyS.Telephone = telephone;
            companyS.Email = email;
            companyS.Fax = fax;
            companyS.Address = Address;
            companyS.Website = website;
            companyS.Description = description;

            // A null group list gives a company element with no group children, which is the same
            // result as an empty list.
            if (groups != null)
            {
                foreach (CompanyGroup className in groups)
                {
                    companyS.AddChild(className.Element);
                }
            }
            return companyS;
        }
        public void Save(long id,string name, string ShortName, string quickSearchCode, string telephone, string email, string fax, string address, string website, string description,
            IEnumerable<CompanyGroup> groups)
        {
            // Save builds a complete element from every argument, exactly as Create does; only the
            // id passed to Update tells the two apart.
            CompanyS companyS = Build(name, ShortName, quickSearchCode, telephone, email, fax, address, website, description, groups);
            dao.Update(id, companyS);
        }
        #region GetAll
        public IEnumerable<Entities.Impl.Company> GetAll()
        {
            // Reads the static All map on the DAO type, not the instance field. OrderBy is
            // deferred, so the sequence is sorted each time it is enumerated.
            return CompanyDao.All.Values.OrderBy(c => c.Name);
        }
        #endregion
    }
}
