/*
 * A single method returns the contacts to carry, as an enumerable rather than a fixed list.
 */
using System.Collections.Generic;
using AlvaLix.Entities;

namespace AlvaLix
{
    /// <summary>
    /// 当拖拽联系人的时候，提供联系人列表用于拖拽操作
    /// </summary>
    public interface IContactsToBeSelected
    {
        IEnumerable<IContact> GetSelectedContacts();
    }
}
