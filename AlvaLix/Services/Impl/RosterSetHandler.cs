/*
 * Delegate receiving a list of FriendS roster items together with a sender.
 */
namespace AlvaLix.Services.Impl
{
    using agsXMPP.protocol.iq.roster;
    using System.Collections.Generic;

    public delegate void RosterSetHandler(object sender, List<FriendS> items);
}
