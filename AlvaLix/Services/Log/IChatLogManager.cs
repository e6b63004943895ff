/*
 * Declares the chat-log manager over MessageDao. Messages are built from an XMPP Message with a
 * scene, from an existing message or from a file message, and unread flags can be changed and
 * reloaded.
 */
namespace AlvaLix.Services.Log
{
    using agsXMPP.protocol.client;
    using AlvaLix.Daos;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Tools.IM;

    public interface IChatLogManager : ILocalEntityManager<IChatMessage, MessageDao>
    {
        /// <summary>
        /// Takes the sender name and session, whereas the next overload takes an IChatter.
        /// </summary>
        IChatMessage Create(Message messageS, ChatScene scene, string senderName, IChatSession chatSession);
        IChatMessage Create(Message messageS, ChatScene scene, IChatter chatter);
        IChatMessage Create(IChatMessage chatMessage);
        IChatMessage Create(IFileChatMessage fileMessage, IChatter chatter);
        string GetSenderName(IChatter chatter);
        void ChangeUnread(IChatMessage message, bool unread);
        /// <summary>
        /// Loads unread messages, which are marked through ChangeUnread.
        /// </summary>
        void LoadUnreadChatMessage();
    }
}
