/*
 * Request message carrying the presence stanza of a subscription.
 */
using agsXMPP.protocol.client;
using AlvaLix.Entities.Tools;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities
{
    public interface ISubscribeMessage : IRequestMessage
    {
        Presence Presence { get; }
    }
}
