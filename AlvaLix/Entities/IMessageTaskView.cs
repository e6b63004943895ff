/*
 * Receives chat messages, and requests for chat images, by sid.
 */
namespace AlvaLix.Entities
{
    /// <summary>
    /// 消息任务视图
    /// </summary>
    public interface IMessageTaskView
    {
        void ProcessMessage(IChatMessage message);
        void GetChatImage(string sid);
    }
}
