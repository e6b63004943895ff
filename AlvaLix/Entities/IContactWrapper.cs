/*
 * Contact that wraps an inner contact and redeclares TelephoneExt with new.
 */
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities
{
    public interface IContactWrapper : IContact
    {
        IContact Contact { get; }

        new string TelephoneExt { get; set; }
    }
}
