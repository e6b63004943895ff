/*
 * Declares private contact groups with create, rename by id, list and default group.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Entities.Impl;
    using System.Collections.Generic;

    public interface IPrivateContactGroupManager : IServerEntityManager<PrivateContactGroup>
    {
        void Create(string groupName);
        void Save(long id, string groupName);
        List<PrivateContactGroup> GetAll();
        PrivateContactGroup GetDefaultGroup();
    }
}
