/*
 * A single query for whether an item with a given long id is present.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Help;

namespace AlvaLix.Entities.Proxy
{
    public interface IOneToManyProxy 
    {
        bool Contains(long id);
    }
}
