/*
 * Declares the recent-contact list and a delegate that passes the contact registered plus two
 * removed ones.
 */
namespace AlvaLix.Services.Log
{
    using AlvaLix.Daos;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Impl;
    using System.ComponentModel;

    public delegate void RegisterHandler(IRecentContact contactObj, IRecentContact removeObje, IRecentContact removeLastObje);

    public interface IRecentContactManager : ILocalEntityManager<Entities.Impl.RecentContact, RecentContactDao>
    {
        void Register(IContactObject contactObj);
        /// <summary>
        /// A BindingList, so adding or removing items raises ListChanged for bound controls.
        /// </summary>
        BindingList<Entities.Impl.RecentContact> RecentContactList { get; }
        void NotMake(Entities.Impl.RecentContact recent);
    }
}
