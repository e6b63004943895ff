/*
 * A chat message that also carries a custom message type.
 */
using AlvaLix.Daos.Local;
using AlvaLix.Entities.Base;

namespace AlvaLix.Entities.Tools.IM
{
    public interface ICustomMessage : IChatMessage
    {
        CustomMsgType CustomMessageType { get; set; }
    }
}
