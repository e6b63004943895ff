/*
 * An internal announcement manager with an empty body; all behaviour comes from
 * LocalEntityManagerBase.
 */
namespace AlvaLix.Services.Log.Impl
{
    using AlvaLix.Daos.Local;
    using AlvaLix.Entities.Communication.IM;
    using AlvaLix.Services.Impl;

    internal class AnnouncementManagerImpl : LocalEntityManagerBase<IAnnouncement, AnnouncementDao>, IAnnouncementManager, ILocalEntityManager<IAnnouncement, AnnouncementDao>
    {
    }
}
