/*
 * Implemented by tree nodes that can list the contacts they group.
 */
using System.Collections.Generic;
using AlvaLix.Entities;

namespace AlvaLix.Common.Nodes
{
    public interface IContactGroupNode
    {
        IList<IContact> GetContactList();
    }
}
