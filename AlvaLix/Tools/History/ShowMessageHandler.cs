using System.Collections.Generic;
using AlvaLix.Entities;

namespace AlvaLix.Tools.History
{
    /// <summary>
    /// 显示聊天消息的处理程序
    /// </summary>
    public delegate void ShowMessageHandler(ICollection<IChatMessage> chatMessages);
}
