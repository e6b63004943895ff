/*
 * Extends the selected-contacts view with a Refresh call and the full contact list.
 */
using System.Collections.Generic;
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Contact.Select
{
    public interface ISearchResultContactControl : ISelectContactControl
    {
        void Refresh();

        List<IContact> ContactList { get; }
    }
}
