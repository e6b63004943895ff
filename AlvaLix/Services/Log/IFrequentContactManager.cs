/*
 * Declares the frequent-contact list with add and remove events and a read-only collection.
 */
namespace AlvaLix.Services.Log
{
    using AlvaLix.Daos;
    using AlvaLix.Entities;
    using System;
    using System.Collections.Generic;

    public interface IFrequentContactManager : ILocalEntityManager<Entities.Impl.FrequentContact, FrequentContactDao>
    {
        /// <summary>
        /// Adds from any IContactObject, while NotMake removes a stored FrequentContact.
        /// </summary>
        void Make(IContactObject contactObj);
        void NotMake(Entities.Impl.FrequentContact frequentContact);
        ICollection<Entities.Impl.FrequentContact> FrequentContactList { get; }

        event EventHandler OnAddEvent;
        event EventHandler OnRemoveEvent;
    }
}
