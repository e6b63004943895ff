/*
 * Outgoing file-transfer chat message, with the receiving party's Jid exposed read-only as Target.
 */
using agsXMPP;

namespace AlvaLix.Entities.Communication.IM
{
    public interface ISendFileMessage : IFileChatMessage
    {
        Jid Target { get; }
    }
}
