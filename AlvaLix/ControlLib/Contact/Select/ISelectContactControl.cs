/*
 * Any control that can report which contacts the user has selected.
 */
using System.Collections.Generic;

namespace AlvaLix.ControlLib.Contact.Select
{
    public interface ISelectContactControl
    {
        IEnumerable<Entities.IContact> SelectedContacts { get; }
    }
}
