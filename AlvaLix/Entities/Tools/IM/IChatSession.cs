using agsXMPP;
using AlvaLix.Daos.Local;

namespace AlvaLix.Entities.Tools.IM
{
    /// <summary>
    /// One chat per Jid; incoming messages are appended and unread ones are queued for
    /// notification.
    /// </summary>
    public interface IChatSession
    {
        IMessageTaskView MessageTaskView { get; set; }

        void AppendMessage(IChatMessage message);

        UnreadMessageQueue UnreadMessageQueue { get; }

        Jid Jid { get; }

        string ChatterName { get; }
    }
}
