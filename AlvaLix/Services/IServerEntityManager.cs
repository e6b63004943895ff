/*
 * Declares Remove by id and FindAll for server-side entities, with no constraint on E.
 */
namespace AlvaLix.Services
{
    using System.Collections.Generic;

    public interface IServerEntityManager<E>
    {
        void Remove(long id);
        ICollection<E> FindAll();
    }
}
