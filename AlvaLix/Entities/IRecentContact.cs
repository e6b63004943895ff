/*
 * Reference to a contact plus the time it was last contacted.
 */
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities
{
    public interface IRecentContact : IContactObjectRefrence
    {
        System.DateTime LastContactTime { get; set; }
    }
}
