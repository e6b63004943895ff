/*
 * Looks up contact objects by string key, with one ContactType per pool.
 */
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Contact
{
    public interface IContactObjectPool
    {
        IContactObject GetObject(string key);

        ContactType ContactType { get; }
    }
}
