/*
 * Holds a list of picked contacts: add one or many, remove those currently selected, clear all, or
 * read the list.
 */
using System.Collections.Generic;
using AlvaLix.Entities;

namespace AlvaLix.ControlLib.Contact.Select
{
    public interface ISelectedContactControl
    {
        void AddContact(IContact contact);

        void AddContacts(IEnumerable<IContact> contacts);

        void RemoveSelected();

        void Clear();

        List<IContact> ContactList { get; }
    }
}
