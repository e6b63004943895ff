namespace AlvaLix.Services.Log
{
    using AlvaLix.Daos.Local;
    using AlvaLix.Entities.Communication.IM;

    /// <summary>
    /// Stores the received announcements locally.
    /// </summary>
    public interface IAnnouncementManager : ILocalEntityManager<IAnnouncement, AnnouncementDao>
    {
    }
}
