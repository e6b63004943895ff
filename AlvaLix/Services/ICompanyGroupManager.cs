/*
 * Declares the company-group manager, adding a default group and a list of all groups to Remove
 * and FindAll.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Entities;
    using AlvaLix.Entities.Impl;
    using System.Collections.Generic;

    public interface ICompanyGroupManager : IServerEntityManager<CompanyGroup>
    {
        CompanyGroup GetDefaultGroup();
        List<CompanyGroup> GetAll();
    }
}
