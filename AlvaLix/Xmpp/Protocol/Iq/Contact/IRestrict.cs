/*
 * Contract for objects that carry a restriction level together with a set of public contact
 * groups.
 */
using System.Collections.Generic;
using AlvaLix.Enums;

namespace AlvaLix.Xmpp.Protocol.Iq.Contact
{
    public interface IRestrict
    {
        Restriction Restriction { get; set; }
        IEnumerable<PublicContactGroupBaseS> Groups { get; }

    }
}
