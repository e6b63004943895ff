/*
 * Declares public contact groups; unlike private groups, it offers no Create or Save.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Entities.Impl;
    using System.Collections.Generic;

    public interface IPublicContactGroupManager : IServerEntityManager<PublicContactGroup>
    {
        List<PublicContactGroup> GetAll();
        PublicContactGroup GetDefaultGroup();
    }
}
