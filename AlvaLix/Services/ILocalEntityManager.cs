/*
 * Declares a generic manager for locally stored entities, limited to IStandardLocalEntity types,
 * exposing its DAO alongside Remove and FindAll.
 */
namespace AlvaLix.Services
{
    using AlvaLix.Entities.Base;
    using System.Collections.Generic;

    public interface ILocalEntityManager<E, DAO> where E: IStandardLocalEntity
    {
        void Remove(long id);
        ICollection<E> FindAll();

        DAO Dao { get; }
    }
}
