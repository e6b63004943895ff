/*
 * Incoming file-transfer chat message that exposes the sender's stream initiation SI, the IQ that
 * carried it and the initiator's Jid, all read-only.
 */
using agsXMPP;
using agsXMPP.protocol.client;
using agsXMPP.protocol.extensions.si;
using AlvaLix.Entities.Tools.IM;

namespace AlvaLix.Entities.Communication.IM
{
    public interface IReceiveFileMessage : IFileChatMessage
    {
        /// <summary>
        /// 在接收端非常重要，它存储发送端的SI信息
        /// </summary>
        SI Si { get; }

        IQ Iq { get; }

        Jid Initiator { get; }
    }
}
