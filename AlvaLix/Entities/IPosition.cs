/*
 * Job position with an Id, a name, a numeric Level and an access flag.
 */
using AlvaLix.Services;
using AlvaLix.Entities;

namespace AlvaLix.Entities
{
    public interface IPosition
    {
        long Id { get; set; }
        string Name { get; set; }
        int Level { get; set; }
        bool AllowAccess { get; set; }
    }
}
