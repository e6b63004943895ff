/*
 * Named group of friends; whether it is fixed is read-only.
 */
using System.Collections.Generic;

namespace AlvaLix.Entities
{
    public interface IFriendGroup
    {
        string Name { get; set; }
        IList<IFriend> Friends { get; set; }
        bool IsFixed { get; }
    }
}
