using AlvaLix.Entities;

namespace AlvaLix.Forms
{
    /// <summary>
    /// 处理并显示会话消息
    /// </summary>
    public delegate void DisplayMessageHandler(IChatMessage message);
}
