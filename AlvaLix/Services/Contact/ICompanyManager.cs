/*
 * Declares company management on top of the generic Remove and FindAll, with Create and Save
 * taking the company's fields and its groups.
 */
namespace AlvaLix.Services.Contact
{
    using AlvaLix.Entities.Impl;
    using System.Collections.Generic;

    public interface ICompanyManager : IServerEntityManager<Company>
    {
        void Create(string name, string ShortName, string quickSearchCode, string telephone, string email, string Fax, string Address, string website, string description, IEnumerable<CompanyGroup> groups);
        /// <summary>
        /// Takes the same fields as Create, preceded by the id of the company to update.
        /// </summary>
        void Save(long id, string name, string ShortName, string quickSearchCode, string telephone, string email, string Fax, string Address, string website, string description, IEnumerable<CompanyGroup> groups);
        /// <summary>
        /// Returns IEnumerable, whereas the inherited FindAll returns an ICollection.
        /// </summary>
        IEnumerable<Company> GetAll();
    }
}
