/*
 * Contact object that wraps another one, exposed through ContactObject.
 */
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities
{
    public interface IContactObjectWrapper : IContactObject
    {
        IContactObject ContactObject { get; set; }
    }
}
