/*
 * Declares the organisation structure service: load it, find colleagues, list root departments,
 * search, publish presence and load photos.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Entities;
    using AlvaLix.Entities.Help;
    using AlvaLix.Entities.Impl;
    using agsXMPP.protocol.client;
    using System;
    using System.Collections.Generic;

    public interface IStructureManager
    {
        event EventHandler OnLoadStructureCompleted;

        void RequestStructure();
        IColleague FindColleague(IChatter chatter);
        /// <summary>
        /// Looks up by bare string instead of by IChatter.
        /// </summary>
        IColleague FindColleague(string bare);
        IEnumerable<IDepartment> GetRootDepartments();
        List<SearchResultObject> FindByCondition(string searchInfo);
        void PresentCompany(ShowType showType, string status);
        void RequestPhoto(IColleague colleague);
    }
}
