/*
 * Declares the chat service: it starts, requests vcards, chatter items and the user's own info,
 * and sends messages. OnConflict is raised for a conflict, and ConflictProcessCompleted is called
 * once it has been handled.
 */
namespace AlvaLix.Services
{
    using agsXMPP;
    using agsXMPP.protocol.client;
    using agsXMPP.protocol.iq.roster;
    using agsXMPP.protocol.x.muc.iq.user;
    using AlvaLix.Entities;
    using AlvaLix.Entities.Tools.IM;
    using AlvaLix.Services.Tools.Impl;

    public interface IChatManager
    {
        event ObjectHandler OnConflict;

        IChatGroupMember CreateGroupMember(IWorkGroup workGroup, GroupMemberS itm);

        void Start();
        void RequestVcard(IChatter chatter);
        void RequestChatterItem(IChatter chatter);
        void RequestMySelfInfo();
        void ConflictProcessCompleted();
        /// <summary>
        /// Takes both a plain body and an RTF body, and returns the resulting IChatMessage.
        /// </summary>
        IChatMessage SendMessage(IChatSession chatSession, ChatScene scene, string body, string bodyRtf);

        /// <summary>
        /// Exposes the XmppMessageQueue, read-only.
        /// </summary>
        XmppMessageQueue MessageQueue { get; }
    }
}
