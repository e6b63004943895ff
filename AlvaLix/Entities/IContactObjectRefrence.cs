/*
 * Contact object that refers to another one by Key and ContactType, holding both the resolved
 * object and the pool that looks it up.
 */
using AlvaLix.Entities.Base;
using AlvaLix.Entities.Contact;

namespace AlvaLix.Entities
{
    public interface IContactObjectRefrence : IContactObject
    {
        string Key { get; set; }
        Help.ContactType Type { get; set; }

        IContactObject ContactObject { get; set; }
        IContactObjectPool ContactPool { get; set; }
    }
}
